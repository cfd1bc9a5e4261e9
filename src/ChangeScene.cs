/*
 * Button handlers that swap additively loaded scenes. One loads the scene in loadName on top of
 * the current ones; both handlers can then hide every active object tagged Unload and unload the
 * scene in unloadName, plus "game" when that name is "gameOver".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeScene : MonoBehaviour
{
    public string loadName;
    public string unloadName;
    LevelDesign level;
    void Start()
    {
        level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
    }

    public void OnClickButtonChangeScene(string sceneName)
    {
        SceneManager.LoadScene(loadName, LoadSceneMode.Additive);
        UnloadScene();
    }

    public void OnClickButtonUnloadScene(string sceneName)
    {
        foreach(GameObject go in GameObject.FindGameObjectsWithTag("Slime")){
            Destroy(go);
        }
        // Checks the scene named by the argument, while UnloadScene unloads the scene in the
        // unloadName field.
        if (SceneManager.GetSceneByName(sceneName).isLoaded){
            UnloadScene();
        }
    }

    private void UnloadScene()
    {
        foreach (GameObject unloadObject in GameObject.FindGameObjectsWithTag("Unload")){
            unloadObject.GetComponent<Image>().sprite = null;
            unloadObject.SetActive(false);
        }
        SceneManager.UnloadSceneAsync(unloadName);
        if(unloadName == "gameOver")
        {
            SceneManager.UnloadSceneAsync("game");
        }
    }

    /// <summary>
    /// Start must have found the scriptLevel object first, or level is still null here.
    /// </summary>
    public void RestartWaveAndStage()
    {
        level.wave = 1;
        level.stage = 1;
    }
}
