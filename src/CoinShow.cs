/*
 * Each frame, looks up the Player on the scriptSave object and writes its coin count into this
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinShow : MonoBehaviour
{
	Text coin;

	void Start()
    {
		coin = GetComponent<Text>();
		
	}

	void Update()
    {
		Player player = GameObject.Find("scriptSave").GetComponent<Player>();
		coin.text = "" + player.coin;
	}
}
