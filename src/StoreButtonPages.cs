/*
 * Switches the store between its weapons, accessories and cash windows. Each click handler shows
 * one window, its tab icon and one colored panel, and hides the other two of each. Start plays the
 * store music and adds one to RandomADs.RewardShowCount each time the store loads.
 */
using UnityEngine;

public class StoreButtonPages : MonoBehaviour
{
	[Header("Store Windows")]
	public GameObject weaponsWindow;
	public GameObject acessoriesWindow;
	public GameObject cashWindow;

	[Header("Icons")]
	public GameObject weaponsOn;
	public GameObject acessoriesOn;
	public GameObject cashOn;

	[Header("Store Panel")]
	public GameObject green;
	public GameObject yellow;
	public GameObject blue;

	Music music;
	RandomADs showRandomAd;

	void Start()
	{
		music = GameObject.Find("musicGame").GetComponent<Music>();
		music.MusicStore();
        showRandomAd = GameObject.Find("scriptSave").GetComponent<RandomADs>();
        showRandomAd.RewardShowCount++;
	}

	// Exibe a janela de Armas
	public void WeaponButtonClick()
	{
		acessoriesWindow.SetActive(false);
		cashWindow.SetActive(false);
		weaponsWindow.SetActive(true);

		weaponsOn.SetActive(true);
		acessoriesOn.SetActive(false);
		cashOn.SetActive(false);

		green.SetActive(false);
		blue.SetActive(false);
		yellow.SetActive(true);

		// Repaints the weapon buttons from Player's current ownership each time this tab opens.
		GetComponent<ShowButtons>().UpdateButtons(GameObject.Find("scriptSave").GetComponent<Player>());
	}

	// Exibe a janela de Acessórios
	public void PackageButtonClick()
	{
		cashWindow.SetActive(false);
		weaponsWindow.SetActive(false);
		acessoriesWindow.SetActive(true);

		weaponsOn.SetActive(false);
		acessoriesOn.SetActive(true);
		cashOn.SetActive(false);

		// The accessories window uses the blue panel, weapons the yellow one and cash the green
		// one.
		green.SetActive(false);
		blue.SetActive(true);
		yellow.SetActive(false);
	}

	// Exibe a janela de Cashs
	public void CashButtonClick()
	{
		acessoriesWindow.SetActive(false);
		weaponsWindow.SetActive(false);
		cashWindow.SetActive(true);

		weaponsOn.SetActive(false);
		acessoriesOn.SetActive(false);
		cashOn.SetActive(true);

		green.SetActive(true);
		blue.SetActive(false);
		yellow.SetActive(false);
	}
}
