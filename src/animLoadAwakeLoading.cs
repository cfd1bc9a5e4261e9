/*
 * On start, plays one of five slime colour animations picked at random, then destroys itself once
 * the playerData scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class animLoadAwakeLoading : MonoBehaviour
{
    public Animator animSlimes;
	int randomNum;

    void Start()
    {
        animSlimes= GetComponent<Animator>();

		// The integer overload excludes the maximum, so randomNum is 0 to 4, and each value
		// matches exactly one clip below.
		randomNum = Random.Range(0, 5);

		if(randomNum == 0)
			animSlimes.Play("pinky");

		if (randomNum == 1)
			animSlimes.Play("green");

		if (randomNum == 2)
			animSlimes.Play("blue");

		if (randomNum == 3)
			animSlimes.Play("purple");

		if (randomNum == 4)
			animSlimes.Play("yellow");

	}

    void Update()
    {
        if(SceneManager.GetSceneByName("playerData").isLoaded)
        {
			// Drops the animator and sprite references before destruction, so the following
			// UnloadUnusedAssets call can free them.
			animSlimes = null;
			GetComponent<Image>().sprite = null;
			Destroy(gameObject);

			Resources.UnloadUnusedAssets();
		}
    }
}
