/*
 * Caches the Text and the Player on start, then shows the player's highscore every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameoverScoreTxt : MonoBehaviour
{
	Text scoreTxt;
	Player player;

	void Start()
    {
		scoreTxt = GetComponent<Text>();
		player = GameObject.Find("scriptSave").GetComponent<Player>();
	}

	void Update()
    {
		scoreTxt.text = "" + player.highscore;
	}
}
