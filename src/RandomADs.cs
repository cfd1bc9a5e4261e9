/*
 * Shows a Unity Ads rewarded video once RewardShowCount reaches 5, unless the player has no-ads,
 * then resets the counter; Awake may seed it at 5 so an ad shows immediately.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RandomADs : MonoBehaviour
{
    public int RewardShowCount;

    private int randomStartAds;
    Player player;

    void Awake()
    {
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        StartWithAds();
    }

    void Update()
    {
        if(!player.noAds && RewardShowCount >= 5)
        {
            ShowRewardedAd();
            // The reset happens even when the ad was not ready, so no retry follows.
            RewardShowCount = 0;
        }
    }

    //Se for menor ou igual a 29, mostrar anuncio logo
    public void StartWithAds()
    {
        // The integer Range excludes 101, giving 0 to 100; values 0 to 29 are 30 of 101, about
        // 30%.
        randomStartAds = Random.Range(0, 101);

        if (randomStartAds <= 29)
            RewardShowCount = 5;
        else
            RewardShowCount = 0;
    }

    //Ad aleatório
    void ShowRewardedAd()
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad foi completamente mostrado.");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad foi skipado.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Ad falhou para ser mostrado.");
                break;
        }
    }
}
