/*
 * Runs the accessories shop. It sells a one-time random-weapon unlock, which afterwards becomes an
 * on/off toggle, and two consumables that can be bought again and again: an extra life and triple
 * crystals. The three button handlers only open the shared confirm panel and raise one confirm
 * flag. YesButton reads whichever flag is set and sends a PlayFab request; on success it updates
 * Player, AcessoriesInfo, the counters and the coins. NoButton clears every flag. The first buy of
 * a consumable goes through PurchaseItem and keeps the returned item instance id, and later buys
 * pass that id to the "buyConsumable" CloudScript.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

public class AccessoryButton : MonoBehaviour
{
  /// <summary>
  /// The local coin checks and deductions use these fields, while the PlayFab requests below carry
  /// their own literal prices.
  /// </summary>
  [Header("Prices")]
  public int RandomPrice;
  public int WaterOfLifePrice;
  public int Crystal3xPrice;

  public GameObject confirmPanel;

  /// <summary>
  /// These flags tie the open confirm panel to one purchase: the button handlers set them,
  /// YesButton reads them, and a success or NoButton clears them.
  /// </summary>
  [Header("Confirm")]
  public bool confirmRandom;
  public bool confirmWater;
  public bool confirm3xCrystal;
  public Text priceTXT;
  public Animator animCantBuy;

  SoundEffects soundFX;
  Player player;
  AcessoriesInfo acessoriesInfo;
  public GameObject randomPriceIcon;
  public GameObject randomIndicator;

  public GameObject lifeAnim;
  public GameObject tripleAnim;
  public Sprite on;
  public Sprite off;

  public Text onOffTXT;

  public Text lifeText;
  public Text tripleText;

  [SerializeField]
  AnimVariables pot;

  [SerializeField]
  AnimVariables triple;

  /// <summary>
  /// Stays true while a consumable request is in flight, so repeated Yes presses can't send a
  /// second one; every callback and the no-money path reset it.
  /// </summary>
  bool purchasing;

  void Start()
  {
    // The shared objects are found by name, and each must exist when this starts, or Find returns
    // null and the GetComponent call throws.
    soundFX = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
    player = GameObject.Find("scriptSave").GetComponent<Player>();
    acessoriesInfo = GameObject.Find("AcessoriesInfo").GetComponent<AcessoriesInfo>();

    lifeText.text = player.lifeAmount.ToString();
    tripleText.text = player.tripleAmount.ToString();

    // Once the random weapon is owned, the toggle indicator replaces the price icon, and the
    // indicator's first child Image shows the on or off sprite.
    if (acessoriesInfo.randomWeaponAcquired)
    {
      randomIndicator.SetActive(true);
      randomPriceIcon.SetActive(false);

      if (acessoriesInfo.randomWeapon)
      {
        randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = on;
        onOffTXT.text = "ON";
      }
      else
      {
        randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = off;
        onOffTXT.text = "OFF";
      }
    }
    else
    {
      randomIndicator.SetActive(false);
      randomPriceIcon.SetActive(true);
    }
  }

  /// <summary>
  /// Copies both counters from Player; the consumable success callbacks call it after raising a
  /// count.
  /// </summary>
  void UpdateText()
  {
    lifeText.text = player.lifeAmount.ToString();
    tripleText.text = player.tripleAmount.ToString();
  }

  public void RandomWeaponButton()
  {
    // Before the unlock, the button opens the confirm panel. After it, each press flips the
    // setting, mirrors it into Player and saves.
    if (!acessoriesInfo.randomWeaponAcquired)
    {
      confirmPanel.SetActive(true);
      confirmRandom = true;
      priceTXT.text = "3000";
      soundFX.btAccessorieRandomWeapom();
    }
    else
    {
      acessoriesInfo.randomWeapon = !acessoriesInfo.randomWeapon;
      if (acessoriesInfo.randomWeapon)
      {
        randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = on;
        onOffTXT.text = "ON";
        acessoriesInfo.randomWeapon = true;
        player.randomWeapon = true;
      }
      else
      {
        randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = off;
        onOffTXT.text = "OFF";
        acessoriesInfo.randomWeapon = false;
        player.randomWeapon = false;
      }

      player.SavePlayer();
    }
  }

  public void WaterOfLifeButton()
  {
    // Ignored while the life animation's isAnimating flag is true; the purchase callbacks set that
    // flag.
    if (!pot.isAnimating)
    {
      confirmPanel.SetActive(true);
      confirmWater = true;
      priceTXT.text = "50";
      soundFX.btAccessorieWaterOfLife();
    }
  }

  public void Crystal3xButton()
  {
    if (!triple.isAnimating)
    {
      confirmPanel.SetActive(true);
      confirm3xCrystal = true;
      priceTXT.text = "50";
      soundFX.btAccessorieTripleCrystals();
    }
  }

  public void YesButton()
  {
    // The flags are checked in this order, so if more than one is raised, only the first branch
    // runs.
    if (confirmRandom)
    {
      // On success the weapon is unlocked and switched on in both AcessoriesInfo and Player,
      // RandomPrice is deducted, and the price icon gives way to the indicator, which shows ON
      // because randomWeapon was just set.
      if (player.coin >= RandomPrice)
      {
        PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
        {
          CatalogVersion = "Accessories",
          ItemId = "Random Weapons",
          Price = 3000,
          VirtualCurrency = "CR"
        }, result =>
        {
          Debug.Log("Accessory purchased");
          acessoriesInfo.randomWeapon = true;
          acessoriesInfo.randomWeaponAcquired = true;
          player.randomWeapon = true;
          player.randomWeaponAcquired = true;
          confirmPanel.SetActive(false);
          confirmRandom = false;
          player.coin -= RandomPrice;
          soundFX.btCashStore();
          randomIndicator.SetActive(true);
          randomPriceIcon.SetActive(false);

          if (acessoriesInfo.randomWeapon)
          {
            randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = on;
            onOffTXT.text = "ON";
          }
          else
          {
            randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite = off;
            onOffTXT.text = "OFF";
          }
        }, error => Debug.Log(error.GenerateErrorReport()));
      }
      else
      {
        animCantBuy.Play("noMoneyAnim");
        soundFX.GameOverSoundEffect();
      }

    }
    else if (confirmWater && !purchasing)
    {
      // Raised before the coin check, and every exit path below, including the error callbacks,
      // clears it again.
      purchasing = true;
      if (player.coin >= WaterOfLifePrice)
      {
        // The first life is a PurchaseItem. The first returned item's instance id is kept in
        // Player.accLife, which AcessoriesInfo.Awake reads back as lifeId, and on the
        // AcessoriesInfo registered as player.acc; repeat buys send that id to buyConsumable.
        if (!player.waterAcquired)
        {
          // Here the panel closes before the request is sent, while the CloudScript branch closes
          // it only on success.
          confirmPanel.SetActive(false);
          confirmWater = false;

          PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
          {
            CatalogVersion = "Accessories",
            ItemId = "Extra Life",
            Price = 50,
            VirtualCurrency = "CR"
          }, result =>
          {
            Debug.Log("Accessory purchased");
            pot.isAnimating = true;
            lifeAnim.SetActive(true);
            confirmPanel.SetActive(false);
            confirmWater = false;
            player.waterAcquired = true;
            player.accLife = result.Items[0].ItemInstanceId.ToString();
            player.acc.lifeId = result.Items[0].ItemInstanceId.ToString();
            player.lifeAmount++;
            UpdateText();
            player.coin -= WaterOfLifePrice;
            soundFX.btCashStore();
            purchasing = false;
          }, Error =>
          {
            Debug.Log(Error.GenerateErrorReport());
            purchasing = false;
          });
        }
        else
        {
          // Repeat buy: sends the stored instance id, and on success plays the animation, adds one
          // life and deducts WaterOfLifePrice locally.
          PlayFab.PlayFabClientAPI.ExecuteCloudScript(new PlayFab.ClientModels.ExecuteCloudScriptRequest()
          {
            FunctionName = "buyConsumable",
            FunctionParameter = new { itemInstanceId = acessoriesInfo.lifeId }
          }, result =>
          {
            Debug.Log("success");

            pot.isAnimating = true;
            lifeAnim.SetActive(true);
            confirmPanel.SetActive(false);
            confirmWater = false;
            player.lifeAmount++;
            UpdateText();
            player.coin -= WaterOfLifePrice;
            soundFX.btCashStore();
            purchasing = false;

          }, error =>
          {
            Debug.Log("mama mia");
            purchasing = false;
          });
        }
      }
      else
      {
        // Too few coins: only the refusal animation plays and the flag is released; the random
        // branch also plays a sound.
        animCantBuy.Play("noMoneyAnim");
        purchasing = false;
      }
    }
    else if (confirm3xCrystal && !purchasing)
    {
      // Same flow as the life branch, using tripleAcquired, tripleId and the triple counter; in
      // this branch the panel stays open until a callback succeeds.
      purchasing = true;

      if (player.coin >= Crystal3xPrice)
      {
        if (!player.tripleAcquired)
        {
          PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest()
          {
            CatalogVersion = "Accessories",
            ItemId = "Triple Crystals",
            Price = 50,
            VirtualCurrency = "CR"
          }, result =>
          {
            Debug.Log("Accessory purchased");
            tripleAnim.SetActive(true);
            triple.isAnimating = true;
            confirmPanel.SetActive(false);
            confirm3xCrystal = false;
            player.tripleAcquired = true;
            player.accTriple = result.Items[0].ItemInstanceId.ToString();
            player.acc.tripleId = result.Items[0].ItemInstanceId.ToString();
            player.coin -= Crystal3xPrice;
            player.tripleAmount++;
            UpdateText();
            soundFX.btCashStore();
            purchasing = false;
          }, Error =>
          {
            Debug.Log(Error.GenerateErrorReport());
            purchasing = false;
          });
        }
        else
        {
          PlayFab.PlayFabClientAPI.ExecuteCloudScript(new PlayFab.ClientModels.ExecuteCloudScriptRequest()
          {
            FunctionName = "buyConsumable",
            FunctionParameter = new {itemInstanceId = acessoriesInfo.tripleId }
          }, result =>
          {
            Debug.Log("success");
            triple.isAnimating = true;
            tripleAnim.SetActive(true);
            confirmPanel.SetActive(false);
            confirm3xCrystal = false;
            player.coin -= Crystal3xPrice;
            player.tripleAmount++;
            UpdateText();
            soundFX.btCashStore();
            purchasing = false;
          }, error =>
          {
            Debug.Log("mama mia");
            purchasing = false;
          });
        }
      }
      else
      {
        animCantBuy.Play("noMoneyAnim");
        purchasing = false;
      }
    }
    // Runs once on every Yes press, right after any request is sent and whichever branch ran; the
    // success callbacks don't call SavePlayer themselves.
    player.SavePlayer();
  }

  // Caso clique no botão "não" no painel de confirmação
  public void NoButton()
  {
    // Clears all three flags, so a later Yes press buys nothing until a shop button raises a flag
    // again.
    confirmPanel.SetActive(false);
    confirmRandom = false;
    confirmWater = false;
    confirm3xCrystal = false;
  }
}
