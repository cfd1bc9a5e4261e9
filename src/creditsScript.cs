/*
 * Opens and closes the credits panel, and the first opening rewards 50 of the "CR" PlayFab virtual
 * currency. Local coins, the credits flag and the save change only in the success callback, so a
 * failed request leaves the reward available next time.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class creditsScript : MonoBehaviour {

    public GameObject creditsPanel;
    private Player player;
    [SerializeField]
    private Animator crystalFaceAnim;

	// Use this for initialization
	void Start () {
        player = GameObject.Find ("scriptSave").GetComponent<Player>();
	}

    public void buttonCloseCredits(){
        creditsPanel.SetActive(false);
    }

    public void buttonOpenCredits(){
        creditsPanel.SetActive (true);
        if (!player.credits)
        {
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest()
            {
                VirtualCurrency = "CR", Amount = 50
            }
            , result =>
            {
                // The reward animation and prize refresh run only after PlayFab confirms the
                // grant; the refresh needs an object named Facebook in the scene.
                crystalFaceAnim.Play("facebookCrystal");
                player.coin += 50;
                player.credits = true;
                player.SavePlayer();
                GameObject.Find("Facebook").GetComponent<PlayFabFacebookLogin>().UpdatePrizes();
            }
            , error => Debug.Log(error.GenerateErrorReport()));
        }
        
    }

    public void linkMusic(string url){
        Application.OpenURL(url);
    }
}
