/*
 * Paints the weapon store buttons by ownership, looking each button's name up in
 * Player.buyedItems. Owned buttons get the acquired sprite, a white icon and an unlocked StoreBuy;
 * the others get the blocked sprite, a black silhouette and a locked StoreBuy. HideButton hides
 * the buy button and its three texts when the named weapon is owned. Start then frees unused
 * assets and forces a garbage collection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowButtons : MonoBehaviour
{
  public Button[] buttons;
  public Sprite blockedImg;
  public Sprite acquiredImg;
  public GameObject BuyButton;

  Player player;

  public GameObject txtUnlock;
  public GameObject txtPrice;
  public GameObject txtSelect;
  void Awake()
  {
    player = GameObject.Find("scriptSave").GetComponent<Player>();
    UpdateButtons(player);
    // The preview starts on the standard weapon, so the buy controls show only if that weapon is
    // not owned.
    HideButton("Standard");
  }

  void Start()
  {
    Resources.UnloadUnusedAssets();
    GC.Collect();
  }

  public void UpdateButtons(Player player)
  {
    for (int i = 0; i < buttons.Length; i++)
    {
      if (player.buyedItems.Contains(buttons[i].name))
      {
        buttons[i].GetComponent<Image>().sprite = acquiredImg;
        buttons[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
        buttons[i].GetComponent<StoreBuy>().locked = false;
      }
      else
      {
        buttons[i].GetComponent<Image>().sprite = blockedImg;
        buttons[i].transform.GetChild(0).GetComponent<Image>().color = Color.black;
        buttons[i].GetComponent<StoreBuy>().locked = true;
      }
    }
  }

  public void HideButton(string weaponName)
  {
    if (player.buyedItems.Contains(weaponName))
    {
      BuyButton.GetComponent<Image>().enabled = false;
      BuyButton.GetComponent<Button>().enabled = false;

      txtUnlock.SetActive(false);
      txtPrice.SetActive(false);
      txtSelect.SetActive(false);
    }
    else
    {
      BuyButton.GetComponent<Image>().enabled = true;
      BuyButton.GetComponent<Button>().enabled = true;

      txtUnlock.SetActive(true);
      txtPrice.SetActive(true);
      txtSelect.SetActive(true);
    }
  }

}
