/*
 * Each frame, hides the coin panel while the highscore scene is loaded, and otherwise shows it
 * once FacebookAndPlayFabInfo.logged is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinUI : MonoBehaviour
{
    public GameObject coinPanel;

    void Update()
    {
        if(SceneManager.GetSceneByName("highscore").isLoaded)
        {
            coinPanel.SetActive(false);
            return;
        }

        // When not logged in, the panel keeps whatever active state it already had.
        if(FacebookAndPlayFabInfo.logged)
            coinPanel.SetActive(true);
    }
}
