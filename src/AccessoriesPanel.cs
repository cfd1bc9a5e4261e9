/*
 * Runs the pre-run accessories panel. It shows how many extra lives and Triple Crystals the player
 * holds and lets the player toggle each accessory. Every toggle is mirrored into the shared
 * AcessoriesInfo object, which is looked up by name. Player, found on "scriptSave", supplies the
 * stock and is saved when a setting has to persist. Start must run before any click handler,
 * because every handler uses the references it caches. Closing the panel may consume one Triple
 * Crystals item through PlayFab.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;

public class AccessoriesPanel : MonoBehaviour
{
    public GameObject panel;
    Player player;
    AcessoriesInfo acc;
    /// <summary>
    /// Set the first time a close sends a consume request. It lives as long as this panel instance,
    /// so reopening and closing again sends no second request.
    /// </summary>
    bool tripleSpent;
    public Image activeLife, activeRandom, active3x;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();

        // The counts sit in child 1 of panel children 1 and 2, so that hierarchy order must not
        // change. They are written once here and are not redrawn when tripleAmount later drops.
        panel.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = player.lifeAmount.ToString();
        panel.transform.GetChild(2).GetChild(1).GetComponent<Text>().text = player.tripleAmount.ToString();

        acc = GameObject.Find("AcessoriesInfo").GetComponent<AcessoriesInfo>();
        acc.panel = this;

        // Only the random-weapon indicator is restored from AcessoriesInfo here. Alpha 255 or 0
        // keeps the image's RGB and only shows or hides it.
        if (acc.randomWeapon)
        {
            activeRandom.color = new Color(activeRandom.color.r,activeRandom.color.g,activeRandom.color.b, 255);
        }
        else
        {
            activeRandom.color = new Color(activeRandom.color.r, activeRandom.color.g, activeRandom.color.b, 0);
        }

    }
    public void RandomClick()
    {
        if (player.randomWeaponAcquired == true)
        {
            // Both flags are flipped rather than copied, so they stay equal only if they started
            // equal. Only this setting is persisted through SavePlayer.
            acc.randomWeapon = !acc.randomWeapon;
            player.randomWeapon = !player.randomWeapon;

            if (acc.randomWeapon)
            {
                activeRandom.color = new Color(activeRandom.color.r, activeRandom.color.g, activeRandom.color.b, 255);
            }
            else
            {
                activeRandom.color = new Color(activeRandom.color.r, activeRandom.color.g, activeRandom.color.b, 0);
            }

            player.SavePlayer();

        }
    }

    public void LifeClick()
    {
        // With no lives in stock the click changes nothing but still redraws the indicator from
        // the current flag. Nothing is spent here.
        if (player.lifeAmount > 0)
        {
            acc.extraLife = !acc.extraLife;
        }

        if(acc.extraLife)
        {
            activeLife.color = new Color(activeLife.color.r, activeLife.color.g, activeLife.color.b, 255);
        }
        else
        {
            activeLife.color = new Color(activeLife.color.r, activeLife.color.g, activeLife.color.b, 0);
        }
    }

    public void TripleClick()
    {
        // Same rule as LifeClick, applied to tripleAmount. Toggling only selects the item; it is
        // consumed in CloseClick.
        if (player.tripleAmount > 0)
        {
            acc.tripleCrystals = !acc.tripleCrystals;
        }

        if (acc.tripleCrystals)
        {
            active3x.color = new Color(active3x.color.r, active3x.color.g, active3x.color.b, 255);
        }
        else
        {
            active3x.color = new Color(active3x.color.r, active3x.color.g, active3x.color.b, 0);
        }
    }

    public void CloseClick()
    {
        // Clearing this static flag makes each DestroyTxt show its tap-to-throw text on its next
        // Update.
        DestroyTxt.destroyTrue = false;

        // A run spends one Triple Crystals item, however often the panel is closed.
        if (acc.tripleCrystals && !tripleSpent)
        {
            // Marked before the request, so a second close while the call is pending sends
            // nothing. A failed request leaves the flag set, so there is no retry.
            tripleSpent = true;
            PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest() { ConsumeCount = 1, ItemInstanceId = acc.tripleId },
            result =>
            {
                acc.tripleCrystals = true;
                player.tripleAmount--;
                player.SavePlayer();
            },
            error =>
            {
                Debug.LogError(error.GenerateErrorReport());
            });
        }
        // The panel hides at once, without waiting for the PlayFab callback.
        panel.SetActive(false);
    }



}
