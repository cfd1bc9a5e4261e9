/*
 * Initializes the Facebook SDK in Awake unless it is already initialized, activating the app
 * either way. It pauses or resumes the game through Time.timeScale when the SDK reports the game
 * hidden or shown. The public methods each wrap one SDK call: logout, share, app request, invite,
 * or listing friends into FriendsText. Logout also clears
 * FacebookAndPlayFabInfo.isLoggedOnPlayFab.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;

using Facebook.Unity;
using Facebook.MiniJSON;

public class FacebookScript : MonoBehaviour
{
    public Text FriendsText;

    private Player player;

    void Awake()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(delegate ()
                {
                    // FB.Init finishes asynchronously; this callback runs once it is done, and the
                    // second callback runs whenever the SDK hides or reshows the game.
                    if (FB.IsInitialized)
                    {
                        FB.ActivateApp();
                    }
                    else
                    {
                        Debug.LogError("Nao inicializou o face");
                    }

                }, (isGameShow) =>
                {
                if (!isGameShow)
                {
                        // A time scale of 0 freezes everything driven by Time.deltaTime, and
                        // scaled waits, until the game is shown again.
                        Time.timeScale = 0;
                    }
                    else
                    {
                        Time.timeScale = 1;
                    }
                }, null);
        }
        else
        {
            // Already initialized, signal the app to be in the foreground
            FB.ActivateApp();
        }

        player = GameObject.Find("scriptSave").GetComponent<Player>();
    }

    //Logout no Facebook
    public void FacebookLogout()
    {
        FB.LogOut();
        FacebookAndPlayFabInfo.isLoggedOnPlayFab = false;
    }

    public void FacebookShare()
    {
        FB.ShareLink(new Uri("https://www.facebook.com/SyveLia/"), "escrever qualquer coisa",
           "", null);
    }

    public void FacebookGameRequest()
    {
        FB.AppRequest(
               "OLA ME INVITA NESSA CARALHA!!!!",
               null,
               null,
               null,
               null,
               "",
               "PUTSSS TITULO",
               null);
    }

    public void FacebookInvite()
    {
        FB.Mobile.AppInvite(new Uri("https://www.youtube.com/feed/subscriptions"));
    }

    public void GetFriendsPlayingThisGame()
    {
        FB.API("/me/friends", HttpMethod.GET, result =>
        {
            // A failed request leaves the friends text as it was.
            if (!string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(result.RawResult)) { Debug.Log(result.Error); return; }
            // The response must be a JSON object whose data field is a list of objects with a
            // name; a missing data key throws KeyNotFoundException inside this callback.
            var dictionary = (Dictionary<string, object>)Json.Deserialize(result.RawResult);
            var friendsList = (List<object>)dictionary["data"];
            FriendsText.text = string.Empty;
            foreach (var dict in friendsList)
            {
                // Each name ends with a line break, and the list holds only friends who also
                // granted this app access.
                FriendsText.text += ((Dictionary<string, object>)dict)["name"] + "\n";
            }
        });
    }

    public void InstagramPage()
    {

    }
}
