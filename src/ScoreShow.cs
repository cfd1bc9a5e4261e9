/*
 * Caches the Text and the Player on start, then writes player.highscore into the text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreShow : MonoBehaviour
{
	Text score;
	Player player;

    void Start()
    {
		score = GetComponent<Text>();
		player = GameObject.Find("scriptSave").GetComponent<Player>();
	}

	void Update()
    {
		score.text = "" + player.highscore;
	}
}
