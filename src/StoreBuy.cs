/*
 * One component used in several roles, chosen by its GameObject's name. On scriptStore it drives
 * the random buy and the preview, on ButtonBuyWeapon it buys the last chosen weapon, and on each
 * weapon button it holds that weapon's price and catalog. Clicking a weapon button either equips
 * an owned weapon or copies its id, price and catalog into the ButtonBuyWeapon instance. A
 * successful purchase gives Player the weapon, equips it, deducts the coins, drops it from its
 * tier's unbought list, repaints the buttons and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using System;

public class StoreBuy : MonoBehaviour
{
  /// <summary>
  /// ShowButtons.UpdateButtons writes this flag: it is true while the weapon with this button's
  /// name is not owned.
  /// </summary>
  public bool locked;
  [Header("Store Fields")]
  public Image preview;
  public Sprite shadowSprite;
  public string selectedWeapon;
  public string catalogVersion;
  /// <summary>
  /// ScrollRectStore rewrites randomCatalogVersion and randomPrice on every frame to match the
  /// visible tier.
  /// </summary>
  public string randomCatalogVersion;
  public string selectedRandomWeapon;
  public Sprite standard;
  public int randomPrice;
  public int price;
  Player player;
  [Header("Maximo de Items")]
  public int maxAmount;
  ScrollRectStore store;
  public GameObject particles;
  public GameObject randomPanel;

  public Text priceGreen1, priceGreen2;
  public Text pricePurple1, pricePurple2;

  void Awake()
  {
    player = GameObject.Find("scriptSave").GetComponent<Player>();

    // On scriptStore the preview shows the equipped weapon's button icon. Each non-matching button
    // sets the standard sprite until the loop breaks on a match, so with no match the preview ends
    // as standard.
    if (this.name == "scriptStore")
    {
      pricePurple1.text = "200";
      pricePurple2.text = "200";

      for (int i = 0; i < GetComponent<ShowButtons>().buttons.Length; i++)
      {
        if (player.equippedWeapon == GetComponent<ShowButtons>().buttons[i].name)
        {
          preview.sprite = GetComponent<ShowButtons>().buttons[i].transform.GetChild(0).GetComponent<Image>().sprite;
          break;
        }
        else
        {
          preview.sprite = standard;
        }
      }
    }
    else if (this.name == "ButtonBuyWeapon")
    {
      // The green labels start at 400 until a weapon button fills in its own price.
      priceGreen1.text = "400";
      priceGreen2.text = "400";
      store = GameObject.Find("scriptStore").GetComponent<ScrollRectStore>();
    }
  }

  public void OnClickButtonBuySelectedItem()
  {
    // Nothing is sent for an owned weapon. The id, price and catalog come from the last
    // OnClickEquipWeapon call.
    if (!player.buyedItems.Contains(selectedWeapon))
    {
      PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
      {
        CatalogVersion = this.catalogVersion,
        ItemId = this.selectedWeapon,
        Price = this.price,
        VirtualCurrency = "CR"
      }, PurchaseSuccess, PurchaseFailure);
    }
  }

  public void OnClickButtonBuyRandomItem()
  {
    int randomNum;
    // The tier comes from the ScrollRectStore on this object, so this must run on scriptStore. The
    // chosen list must not be empty: Range(0, n) gives 0..n-1 (0..4 for five items), and for zero
    // it returns 0, which then fails as an index. Any other itemType sends nothing.
    switch (this.GetComponent<ScrollRectStore>().itemType)
    {
      case 0:
        randomNum = UnityEngine.Random.Range(0, player.notBuyedItemsCommon.Count);
        selectedRandomWeapon = player.notBuyedItemsCommon[randomNum];
        PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
        {
          CatalogVersion = this.randomCatalogVersion,
          ItemId = this.selectedRandomWeapon,
          Price = this.randomPrice,
          VirtualCurrency = "CR"
        }, RandomPurchaseSuccess, PurchaseFailure);
        break;

      case 1:
        randomNum = UnityEngine.Random.Range(0, player.notBuyedItemsRare.Count);
        selectedRandomWeapon = player.notBuyedItemsRare[randomNum];
        PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
        {
          CatalogVersion = this.randomCatalogVersion,
          ItemId = this.selectedRandomWeapon,
          Price = this.randomPrice,
          VirtualCurrency = "CR"
        }, RandomPurchaseSuccess, PurchaseFailure);
        break;

      case 2:
        randomNum = UnityEngine.Random.Range(0, player.notBuyedItemsLegendary.Count);
        selectedRandomWeapon = player.notBuyedItemsLegendary[randomNum];
        PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
        {
          CatalogVersion = this.randomCatalogVersion,
          ItemId = this.selectedRandomWeapon,
          Price = this.randomPrice,
          VirtualCurrency = "CR"
        }, RandomPurchaseSuccess, PurchaseFailure);
        break;
    }
  }

  private void PurchaseSuccess(PurchaseItemResult result)
  {
    // The weapon must be equipped first, because the loop below finds its button through
    // equippedWeapon.
    player.buyedItems.Add(this.selectedWeapon);
    player.equippedWeapon = this.selectedWeapon;
    player.coin -= this.price;
    randomPanel.SetActive(true);

    // The list removed from is the weapon's own tier, whichever page is shown now.
    int itemType = player.notBuyedItemsRare.Contains(selectedWeapon) ? 1 : player.notBuyedItemsLegendary.Contains(selectedWeapon) ? 2 : 0;
    // A weapon in neither the rare nor the legendary list falls to common, and List.Remove does
    // nothing when the item is absent.
    switch (itemType)
    {
      case 0:
        player.notBuyedItemsCommon.Remove(selectedWeapon);
        break;
      case 1:
        player.notBuyedItemsRare.Remove(selectedWeapon);
        break;
      case 2:
        player.notBuyedItemsLegendary.Remove(selectedWeapon);
        break;
    }

    // Finds the bought weapon's button, copies its icon into the preview and the reveal panel,
    // repaints all buttons and starts the two-second hide; if no button matches, none of this
    // runs.
    for (int i = 0; i < GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons.Length; i++)
    {
      if (player.equippedWeapon == GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].name)
      {
        preview.sprite = GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].transform.GetChild(0).GetComponent<Image>().sprite;
        randomPanel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].transform.GetChild(0).GetComponent<Image>().sprite;

        GameObject.Find("scriptStore").GetComponent<ShowButtons>().UpdateButtons(player);
        StartCoroutine(randomPanel.GetComponent<HidePanel>().Wait());
        break;
      }
    }
    // The buy controls hide now that the weapon is owned; then the particles show and Player is
    // saved.
    GameObject.Find("scriptStore").GetComponent<ShowButtons>().HideButton(this.selectedWeapon);
    this.particles.SetActive(true);
    player.SavePlayer();
  }

  private void RandomPurchaseSuccess(PurchaseItemResult result)
  {
    // Same steps as PurchaseSuccess, but using the random pick and randomPrice.
    player.buyedItems.Add(this.selectedRandomWeapon);
    player.equippedWeapon = this.selectedRandomWeapon;
    player.coin -= this.randomPrice;
    randomPanel.SetActive(true);

    int itemType = player.notBuyedItemsRare.Contains(selectedRandomWeapon) ? 1 : player.notBuyedItemsLegendary.Contains(selectedRandomWeapon) ? 2 : 0;
    switch (itemType)
    {
      case 0:
        player.notBuyedItemsCommon.Remove(selectedRandomWeapon);
        break;
      case 1:
        player.notBuyedItemsRare.Remove(selectedRandomWeapon);
        break;
      case 2:
        player.notBuyedItemsLegendary.Remove(selectedRandomWeapon);
        break;
    }

    for (int i = 0; i < GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons.Length; i++)
    {
      if (player.equippedWeapon == GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].name)
      {
        preview.sprite = GameObject.Find("scriptStore").GetComponent<ShowButtons>().buttons[i].transform.GetChild(0).GetComponent<Image>().sprite;
        GameObject.Find("scriptStore").GetComponent<ShowButtons>().UpdateButtons(player);
        // Reads the buttons from this object's ShowButtons, which works because this runs on
        // scriptStore.
        randomPanel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = GetComponent<ShowButtons>().buttons[i].transform.GetChild(0).GetComponent<Image>().sprite;
        StartCoroutine(randomPanel.GetComponent<HidePanel>().Wait());
        break;
      }
    }
    GameObject.Find("scriptStore").GetComponent<ShowButtons>().HideButton(this.selectedRandomWeapon);

    this.particles.SetActive(true);

    player.SavePlayer();
  }

  /// <summary>
  /// Only logs; a failure changes no Player state.
  /// </summary>
  private void PurchaseFailure(PlayFabError error)
  {
    Debug.Log("Failed to purchase");
    Debug.Log(error.GenerateErrorReport());
  }

  /// <summary>
  /// Runs on a weapon button's own StoreBuy, so price, catalogVersion and the first-child icon
  /// belong to that button. If the weapon is unowned, the buy details go to ButtonBuyWeapon and a
  /// shadow preview is shown; if it is owned, it is previewed, equipped and saved.
  /// </summary>
  public void OnClickEquipWeapon(string weaponName)
  {
    if (!player.buyedItems.Contains(weaponName))
    {
      GameObject.Find("ButtonBuyWeapon").GetComponent<StoreBuy>().selectedWeapon = weaponName;
      GameObject.Find("ButtonBuyWeapon").GetComponent<StoreBuy>().price = this.price;
      GameObject.Find("ButtonBuyWeapon").GetComponent<StoreBuy>().catalogVersion = this.catalogVersion;
      GameObject.Find("ButtonBuyWeapon").GetComponent<StoreBuy>().priceGreen1.text = this.price.ToString();
      GameObject.Find("ButtonBuyWeapon").GetComponent<StoreBuy>().priceGreen2.text = this.price.ToString();

      preview.sprite = shadowSprite;
      particles.SetActive(false);
    }
    else
    {
      preview.sprite = this.transform.GetChild(0).GetComponent<Image>().sprite;
      player.equippedWeapon = weaponName;
      particles.SetActive(true);

      player.SavePlayer();
    }


  }
}
