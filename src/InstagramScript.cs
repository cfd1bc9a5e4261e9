/*
 * Opens the given link on every click. Until the reward has been granted, it also adds 50 "CR"
 * virtual currency through PlayFab. The local coin count, the granted flag and the save change
 * only in the success callback, so a failed request leaves the reward open for the next click.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InstagramScript : MonoBehaviour
{
    Player player;
    [SerializeField] Animator crystalFaceAnim;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    public void InstagramButton(string url)
    {
        Application.OpenURL(url);

        if (player.insta == false)
        {
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest()
            {
                Amount = 50,
                VirtualCurrency = "CR"
            },
            result =>
            {
                crystalFaceAnim.Play("facebookCrystal");
                
                player.coin += 50;
                player.insta = true;
                player.SavePlayer();

                GameObject.Find("Facebook").GetComponent<PlayFabFacebookLogin>().UpdatePrizes();
            },
            error =>
            {
                Debug.Log(error.GenerateErrorReport());
            });
        }
    }
}
