using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Starts the session: signs in as a guest with this device's id, then loads the player.
/// </summary>
public class PlayFabFacebookLogin : MonoBehaviour
{
    public GameObject instaPrize;
    public GameObject creditsPrize;
    private Player player;

    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();

        var request = new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
        PlayFabClientAPI.LoginWithCustomID(request, result =>
        {
            FacebookAndPlayFabInfo.userPlayFabId = result.PlayFabId;
            FacebookAndPlayFabInfo.logged = true;
            player.LoadPlayer(false);
        }, error =>
        {
            Debug.Log("Got error logging in");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    // Shows the prizes still to take: each while the player has not taken it.
    public void UpdatePrizes()
    {
        instaPrize.SetActive(!player.insta);
        creditsPrize.SetActive(!player.credits);
    }
}
