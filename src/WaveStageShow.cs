/*
 * Every frame, writes the wave and stage of the LevelDesign on scriptLevel; for example, wave 3
 * and stage 2 give Wave 3 - 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveStageShow : MonoBehaviour
{
	Text stageWave;
	LevelDesign level;

    void Start()
    {
		stageWave = GetComponent<Text>();
		level = GameObject.Find("scriptLevel").GetComponent<LevelDesign>();
    }

    void Update()
    {
		stageWave.text = "Wave " + level.wave + " - " + level.stage;
	}
}
