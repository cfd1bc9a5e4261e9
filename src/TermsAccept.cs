/*
 * Runs the terms and sign-in screens. The accept button is interactable only while checkSprite is
 * active; accepting sets player.terms, saves and removes the terms panel, and declining quits.
 * Facebook sign-in chains asynchronous calls: SDK login, then PlayFab LoginWithFacebook, then a
 * /me Graph request whose callback sets the PlayFab display name and fills FacebookAndPlayFabInfo.
 * Guest play goes straight to the main menu, while Keep and Substitute pass the choice to Player
 * and hide the loader's otherFacePanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public class TermsAccept : MonoBehaviour
{
    public GameObject panelTerms;
    public GameObject checkSprite;
    public Button bt_Accept;
    /// <summary>
    /// Start overwrites this with the object named sceneLoader, so a value set in the Inspector
    /// does not survive.
    /// </summary>
    [SerializeField] private SceneLoader loader;
    [SerializeField] private GameObject facePanel;
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        loader = GameObject.Find("sceneLoader").GetComponent<SceneLoader>();
        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    public void Update()
    {
        // An unassigned or destroyed checkSprite tests false, which stops the button updates
        // instead of throwing.
        if (checkSprite)
        {
            if (checkSprite.activeSelf == true)
            {
                bt_Accept.interactable = true;
            }
            else
            {
                bt_Accept.interactable = false;
            }
        }
    }

    public void AcceptButton()
    {
        facePanel.SetActive(true);
        player.terms = true;
        player.SavePlayer();

        Destroy(panelTerms);
    }

    public void CheckButton()
    {
        // Only toggles visibility; Update turns that into the button's interactable state on the
        // next frame.
        checkSprite.SetActive(!checkSprite.activeSelf);
    }

    public void DeniedButton()
    {
        // Ignored when running in the Unity Editor.
        Application.Quit();
    }

    public void LogOnFacebook()
    {
        // No extra read permissions are requested; the outcome arrives later in loginResult.
        FB.LogInWithReadPermissions(new List<string>(), loginResult);
    }

    private void loginResult(ILoginResult r)
    {
        if (r == null)
        {
            Debug.Log("Não foi possível logar no facebook.");
        }
        else if (!string.IsNullOrEmpty(r.Error) || r.Cancelled || string.IsNullOrEmpty(r.RawResult))
        {
            //Quando há erro, quando o usuário cancela o login ou quando a resposta do FB é inválida
        }
        else
        {
            //Cria conta no playfab atraves do Facebook
            LoginWithFacebookRequest loginWFRequest = new LoginWithFacebookRequest();
            loginWFRequest.TitleId = PlayFabSettings.TitleId;
            loginWFRequest.AccessToken = AccessToken.CurrentAccessToken.TokenString;
            // Makes PlayFab create an account for a Facebook user it has not seen before, instead
            // of failing the login.
            loginWFRequest.CreateAccount = true;

            //Loga no playfab atraves do Facebook
            PlayFabClientAPI.LoginWithFacebook(loginWFRequest, (result) =>
            {

                FacebookAndPlayFabInfo.faceId = result.PlayFabId;

                // The /me callback runs later, after this lambda has finished, and calls
                // LoadPlayer(true) again once the Facebook id and name are stored.
                FB.API("/me", HttpMethod.GET, CollectLoggedUserInfoCallback);

                FacebookAndPlayFabInfo.isLoggedOnPlayFab = true;

                player.LoadPlayer(true);
                // The main menu appears half a second later through SceneLoader's coroutine;
                // facePanel is destroyed at the end of this frame.
                loader.LoadMainMenu();
                player.terms = true;
                Destroy(facePanel);

            },
            (error) =>
            {
                //Falha ao logar no playfab
                Debug.Log(error.GenerateErrorReport());
            });
        }
    }

    private void CollectLoggedUserInfoCallback(IGraphResult result)
    {
        if (result == null)
        {
            Debug.Log("Não foi possível coletar os dados do usuário no Facebook.");
        }
        else if (!string.IsNullOrEmpty(result.Error) || result.Cancelled || string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Não foi possível coletar os dados do usuário no Facebook.");
        }
        else
        {
            Debug.Log("Sucesso ao coletar os dados da conta do usuário no Facebook");

            try
            {
                // Only KeyNotFoundException is caught: a missing name or id is logged and skips
                // the display-name update and the stored values.
                var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
                string nome = dict["name"] as string;
                string id = dict["id"] as string;

                //Atualiza o DisplayName do Usuário PlayFab para o Facebook ID do usuário

                UpdateUserTitleDisplayNameRequest userTDNReq = new UpdateUserTitleDisplayNameRequest();
                // The PlayFab display name is set to the Facebook id, not the user's name.
                userTDNReq.DisplayName = id;

                // Sent without waiting for the result; both callbacks only log.
                PlayFabClientAPI.UpdateUserTitleDisplayName(userTDNReq, UpdateUserTitleDisplayNameSucessCallback, PlayFabErrorCallBack);

                //Modifica o NickName na classe do jogo que guarda as informações do usuário
                //Nesse caso a informação e salva em uma classe estática
                FacebookAndPlayFabInfo.isLoggedOnPlayFab = true;
                FacebookAndPlayFabInfo.userFacebookId = id;
                FacebookAndPlayFabInfo.userName = nome;
                player.LoadPlayer(true);
            }
            catch (KeyNotFoundException e)
            {
                Debug.Log("Não foi possível coletar os dados do usuário no Facebook. Erro: " + e.Message);
            }
        }
    }

    void UpdateUserTitleDisplayNameSucessCallback(UpdateUserTitleDisplayNameResult result)
    {
        Debug.Log("O campo Display Name do usuário no PlayFab foi atualizado com sucesso.");
    }

    void PlayFabErrorCallBack(PlayFabError playfabError)
    {
        Debug.Log(playfabError.ErrorMessage);
        Debug.Log(playfabError.ErrorDetails);
    }

    public void PlayAsGuest()
    {
        // Leaves FacebookAndPlayFabInfo untouched and relies on loader having been assigned in
        // Start.
        loader.LoadMainMenu();
        Destroy(facePanel);
    }

    public void Keep()
    {
        // Keep and Substitute differ only in the Player method they call; both then close
        // otherFacePanel through the loader found in Start.
        player.LoadFacebook();
        loader.otherFacePanel.SetActive(false);
    }

    public void Substitute()
    {
        player.OverwriteFacebook();
        loader.otherFacePanel.SetActive(false);
    }
}
