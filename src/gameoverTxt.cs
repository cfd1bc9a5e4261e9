/*
 * Each frame, shows the wave and stage from the LevelDesign on scriptLevel; for example, wave 4
 * and stage 1 give 4 - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameoverTxt : MonoBehaviour
{
	Text stageWaveTxt;
	LevelDesign level;

	void Start()
    {
		stageWaveTxt = GetComponent<Text>();
		level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
	}

	void Update()
    {
		stageWaveTxt.text = level.wave + " - " + level.stage;
    }
}
