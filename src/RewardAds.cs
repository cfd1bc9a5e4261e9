using System;
using UnityEngine;
using UnityEngine.Advertisements;
using PlayFab;
using PlayFab.ClientModels;

//Script do cooldown e resoensável pelo presente gratuito cooldownzinho
public class RewardAds : MonoBehaviour
{
    public int crystalGain;
    public int crystalGain2x;
    public int rewardVideoStore;

    private string myPlacement;

    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public GameObject giftPanel;
    public DateTime unlockGiftTime;
    public DateTime currentServerTime;
    public bool locked;
    public float cooldownTimeHour;
    
    private Animator animCrystal;
    private float cooldownTime;
    private bool playfabCheck;
    private bool checkPlayFab;
    private GetTimeRequest request = new GetTimeRequest();
    public TimeData timeData;
    private Player player;
    private bool timeDataRead;
    private bool twice;

    public Animator animCrystalStore;

    void Start()
    {
        timeData = GameObject.Find("TimeData").GetComponent<TimeData>();
        player = GameObject.Find("scriptSave").GetComponent<Player>();
        animCrystal = GetComponent<Animator>();

        //Pega informações das variáveis estaticas depois das restarts
        locked = RewardInfo.locked;
        // The static RewardInfo values carry the lock state across scene restarts before server
        // time arrives.
        timeData.locked = RewardInfo.locked;
        unlockGiftTime = RewardInfo.unlockGiftTime;
        timeData.rewardTime = RewardInfo.unlockGiftTime;
    }

    void Update()
    {
        //Pegar informações da time data somente uma vez e colocar depois nas variáveis de lock e unlower time
        if(!timeDataRead && FacebookAndPlayFabInfo.gotServerTime)
        {
            // These overwrite the RewardInfo values once server time is known. timeDataRead limits
            // this to one read per instance.
            unlockGiftTime = timeData.rewardTime;
            locked = timeData.locked;
            timeDataRead = true;
        }
        
        //Somar 1 segundo ao tempo do servidor a cada segundo
        cooldownTime += Time.deltaTime;
        // Subtracting 1 keeps the leftover fraction. For example, 1.3 s of frames adds one second
        // and carries 0.3. currentServerTime stays at its default until TimeRequestSuccessOnStart
        // sets it.
        if (cooldownTime >= 1)
        {
            currentServerTime = currentServerTime.AddSeconds(1);
            cooldownTime -= 1;
        }

        //Função que pega tempo da playfab, usar apenas uma vez pra comparar lock e cooldownTime
        if (!checkPlayFab && FacebookAndPlayFabInfo.logged)
        {
            // checkPlayFab is set right after sending, so the request goes out once even if it
            // fails.
            PlayFabClientAPI.GetTime(request, TimeRequestSuccessOnStart, TimeRequestError);
            checkPlayFab = true;
        }

        // Before gotServerTime, locked stays as loaded, so the unlock check only compares against
        // received server time.
        if (locked && FacebookAndPlayFabInfo.gotServerTime)
        {
            if (currentServerTime >= unlockGiftTime)
            {
                locked = false;
            }
        }
    }

    //Sucesso do tempo no começo da scene e pegando também o tempo atual
    void TimeRequestSuccessOnStart(GetTimeResult result)
    {
        currentServerTime = result.Time;
        FacebookAndPlayFabInfo.gotServerTime = true;
    }

    //Sucesso no tempo depois te pegar o presente (Lock)
    void TimeRequestSuccess(GetTimeResult r)
    {
        //Pegar tempo atual passar para o unlock time + cooldownTime
        currentServerTime = r.Time;
        // With cooldownTimeHour 4 and a server time of 10:00, the gift unlocks at 14:00.
        unlockGiftTime = currentServerTime.AddHours(cooldownTimeHour);

        //guardar informações do unlock time
        player.year = unlockGiftTime.Year;
        // The unlock time is kept as separate fields in the player save.
        player.month = unlockGiftTime.Month;
        player.day = unlockGiftTime.Day;
        player.hour = unlockGiftTime.Hour;
        player.minute = unlockGiftTime.Minute;
        player.second = unlockGiftTime.Second;

        //setar lock para true
        locked = true;
        player.rewardLocked = true;
        timeData.locked = locked;
        timeData.rewardTime = unlockGiftTime;
        FacebookAndPlayFabInfo.gotServerTime = true;

        // These static copies let the next scene load start locked.
        RewardInfo.locked = true;
        RewardInfo.unlockGiftTime = unlockGiftTime;

        // ClickCrystalGain and GiftReward2x set twice right after sending the time request. This
        // callback reads it when the answer arrives.
        if (!twice)
        {
            //Dar cyrstais de acordo com o prefab
            player.coin += crystalGain;
            
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = crystalGain, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("Updated currency");
            }, error =>
            {
                Debug.Log("Got error updating currency");
                Debug.Log(error.GenerateErrorReport());
                player.coin -= crystalGain;
            });
        }
        else
        {
            player.coin += crystalGain2x;
            
            PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = crystalGain2x, VirtualCurrency = "CR", }, result =>
            {
                Debug.Log("Updated currency");
            }, error =>
            {
                Debug.Log("Got error updating currency");
                Debug.Log(error.GenerateErrorReport());
                player.coin -= crystalGain2x;
            });
        }
        
        player.SavePlayer();
    }

    //Erro ao pegar o tempo
    void TimeRequestError(PlayFabError error)
    {
        Debug.Log("Error when trying to get time");
    }

    //Clicar no presente oferecido
    public void ClickGiftButton()
    {
        if (!locked)
        {
            giftPanel.SetActive(true);
            GameObject.Find("SoundEffects").GetComponent<SoundEffects>().ShowingFlagSound();
        }
    }

    //Clicar pra pegar quantidades de cyrstais gratus desejada
    public void ClickCrystalGain()
    {
        // The reward is only granted in TimeRequestSuccess. If GetTime fails, the panel still
        // closes and nothing is given.
        PlayFabClientAPI.GetTime(request, TimeRequestSuccess, TimeRequestError);
        giftPanel.SetActive(false);
        animCrystal.Play("mainMenuCrystalAnim");
        twice = false;
    }
    
    //Outro Ad para a scene MainMenu
    public void ShowRewardedAd(string placement)
    {
        myPlacement = placement;
        
        // Initialize runs on every call, with test mode on.
        Advertisement.Initialize(gameId, true);
        
        if (Advertisement.IsReady(placement))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(placement, options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad foi completamente mostrado.");
                
                //Dar 2 vezes os cristais se a pessoa assistir o video
                if (myPlacement == "GiftRewardTime")
                {
                    GiftReward2x();
                }
                //Dar quantidade de cristais, se ve video, na loja
                else if (myPlacement == "rewardedVideo")
                {
                    StoreVideoReward();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad foi skipado.");
                giftPanel.SetActive(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("Ad falhou para ser mostrado.");
                giftPanel.SetActive(false);
                break;
        }
    }

    public void GiftReward2x()
    {
        PlayFabClientAPI.GetTime(request, TimeRequestSuccess, TimeRequestError);
        giftPanel.SetActive(false);
        animCrystal.Play("mainMenuCrystalAnim");
        twice = true;
    }

    //Dar cristais quando assistir video na loja
    public void StoreVideoReward()
    {
        // Same pattern as the gift: the local coin comes first and is removed again if PlayFab
        // rejects the request.
        player.coin += rewardVideoStore;
        animCrystalStore.Play("RewardCrystalAnim");
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = rewardVideoStore, VirtualCurrency = "CR", }, result =>
        {
            Debug.Log("Updated currency");
        }, error =>
        {
            Debug.Log("Got error updating currency");
            Debug.Log(error.GenerateErrorReport());
            player.coin -= rewardVideoStore;
        });
        
        player.SavePlayer();
    }
}
