/*
 * Keeps a static Instance set to the last SceneLoader to wake, and registers itself with the
 * Player on scriptSave. Load and Unload add or remove scenes only when the scene's loaded state
 * calls for it. LoadMainMenu adds mainMenu after a half-second coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance
    {
        get;
        set;
    }

    private Player player;

    public GameObject panel;
    public GameObject facePanel;
    public GameObject otherFacePanel;

    private void Awake()
    {
        Instance = this;

        player = GameObject.Find("scriptSave").GetComponent<Player>();
        player.loader = this;
    }

    public void Load(string sceneName)
    {
        if (SceneManager.GetSceneByName(sceneName).isLoaded == false)
        {
            // Additive mode keeps the current scenes open, and the isLoaded check prevents a
            // second copy of the same scene.
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
    }

    public void Unload(string sceneName)
    {
        if (SceneManager.GetSceneByName(sceneName).isLoaded == true)
        {
            SceneManager.UnloadScene(sceneName);
        }
    }

    public IEnumerator Wait()
    {
        // WaitForSeconds counts scaled time, so the menu load waits while Time.timeScale is 0.
        yield return new WaitForSeconds(0.5f);
        Load("mainMenu");
    }

    public void ActivatePanel(int i)
    {
        // Indices 0, 1 and 2 show one panel each; other values do nothing, and no panel is hidden
        // here.
        switch (i)
        {
            case 0:
                {
                    panel.SetActive(true);
                    break;
                }

            case 1:
                {
                    facePanel.SetActive(true);
                    break;
                }

            case 2:
                {
                    otherFacePanel.SetActive(true);
                    break;
                }
        }
    }

    public void LoadMainMenu()
    {
        StartCoroutine(Wait());
    }
}
