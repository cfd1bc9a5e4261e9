/*
 * Additively loads the playerData scene once, when this component starts.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadGame : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("playerData", LoadSceneMode.Additive);
    }
}
