using UnityEngine;
using UnityEngine.UI;

public class IAPButtons : MonoBehaviour
{
    [SerializeField] Button ads, pack;
    [SerializeField] Text adsTxt, packTxt;
    
    Player player;

    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        UpdateButtons();
    }

    //Se tiver comprado no-ads ou starterpack, desativar botão e mudar texto para comprado
    public void UpdateButtons()
    {
        // Buttons are only ever disabled here, never re-enabled. Call this again after noAds or
        // starterPack changes.
        if (player.noAds)
        {
            ads.interactable = false;
            adsTxt.text = "Purschased";
        }

        if (player.starterPack)
        {
            pack.interactable = false;
            packTxt.text = "Purschased";
        }
    }
}
