/*
 * Unloads unused assets and forces a garbage collection on start; ShowBlackPanel activates the
 * assigned panel object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class blackPanel : MonoBehaviour
{
	public GameObject blackPanelGameObject;

	void Start()
    {
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public void ShowBlackPanel()
    {
		blackPanelGameObject.SetActive(true);
     }
}
