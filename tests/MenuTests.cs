/*
 * Drives the loading, terms, menu, options, ranking and gift screens through the example's send
 * commands. Each test checks both the game's statics and what the backend holds, using SavedData,
 * SavedCrystals and SavedStatistic. Facebook tests either build a linked account first with
 * FacebookAccount or log in fresh from the terms panel. When both sides have data, Keep or
 * Substitute decides which account's data survives. Several tests call Fresh partway through to
 * start a second scenario with reset statics and engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static SceneLoader Loader { get { return Get<SceneLoader>("sceneLoader"); } }

    /// <summary>A new player accepts the terms and logs in from the Facebook panel.</summary>
    static void ToMenuThroughFacebook()
    {
        // Returning already launches, so Launch runs only when loading is not yet up.
        if (!Loaded("loading")) Launch();
        Run("frames 60", "send terms CheckButton", "send terms AcceptButton", "frames 2", "send terms LogOnFacebook", "frames 40");
    }

    [Fact]
    public void Facebook_log_in_opens_the_account_through_Facebook_sets_the_name_and_opens_the_menu()
    {
        ToMenuThroughFacebook();
        Assert.True(FB.IsLoggedIn && FacebookAndPlayFabInfo.isLoggedOnPlayFab);
        Assert.NotEqual("", FacebookAndPlayFabInfo.faceId);
        // The PlayFab id and the Facebook-side faceId must be distinct.
        Assert.NotEqual(FacebookAndPlayFabInfo.userPlayFabId, FacebookAndPlayFabInfo.faceId);
        Assert.Equal(("Ana Lima", "10001"), (FacebookAndPlayFabInfo.userName, FacebookAndPlayFabInfo.userFacebookId));
        Assert.True(Logged("Display Name"));
        Assert.True(Loaded("mainMenu"));
        // Unity's == treats a destroyed object as null, so this checks that the Facebook panel was
        // destroyed.
        Assert.True(Loader.facePanel == null);
        Assert.Equal("True", SavedData()["terms"]);
    }

    [Fact]
    public void A_cancelled_Facebook_log_in_changes_nothing_and_guests_reach_the_menu()
    {
        Launch();
        Run("frames 60", "send terms CheckButton", "send terms AcceptButton", "frames 2");
        // StandInUser.CancelNextLogIn makes the next Facebook log-in come back cancelled. Nothing
        // is logged in, faceId stays empty, and the panel stays open until the guest path is
        // taken.
        StandInUser.CancelNextLogIn = true;
        Run("send terms LogOnFacebook", "frames 40");
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("", FacebookAndPlayFabInfo.faceId);
        Assert.True(Loader.facePanel.activeSelf);
        Assert.False(Loaded("mainMenu"));
        Run("send terms PlayAsGuest", "frames 30");
        Assert.True(Loaded("mainMenu"));
        Assert.True(Loader.facePanel == null);
    }

    [Fact]
    public void First_Facebook_log_in_loads_the_accounts_data_or_gives_it_the_players()
    {
        // On a first Facebook log-in from the terms panel, the linked account's Bone weapon, 500
        // crystals and accepted terms replace the new player's.
        FacebookAccount("Bone", 500);
        ToMenuThroughFacebook();
        Assert.Equal(("Bone", 500, true), (Player.equippedWeapon, Player.coin, Player.terms));

        Fresh();
        ToMenu();
        // From the options, an account with no saved data skips the choice panel, and the player's
        // Standard weapon and accepted terms are written to it.
        Run("send optionsButton OnClickButtonChangeScene", "frames 2", "send facebookLogIn LogOnFacebook", "frames 10");
        Assert.False(Loader.otherFacePanel.activeSelf);
        Assert.Equal(("Standard", "True"), (SavedData()["equippedWeapon"], SavedData()["terms"]));
    }

    [Fact]
    public void From_the_options_an_account_with_data_is_kept()
    {
        FacebookAccount("Bone", 500);
        ToMenu();
        // An account that already has data opens the choice panel, and the player keeps Standard
        // and 0 crystals until Keep loads Bone and 500.
        Run("send optionsButton OnClickButtonChangeScene", "frames 2", "send facebookLogIn LogOnFacebook", "frames 10");
        Assert.True(Loader.otherFacePanel.activeSelf);
        Assert.Equal(("Standard", 0), (Player.equippedWeapon, Player.coin));
        Run("send terms Keep", "frames 5");
        Assert.False(Loader.otherFacePanel.activeSelf);
        Assert.Equal(("Bone", 500), (Player.equippedWeapon, Player.coin));
    }

    [Fact]
    public void From_the_ranking_an_account_with_data_is_replaced_by_the_players()
    {
        FacebookAccount("Bone", 500);
        // The player's 70 crystals, Banana weapon, two extra lives, one triple crystal and Year
        // statistic replace the account's data on Substitute, down to the remaining uses.
        Returning(crystals: 70, weapons: new[] { "Banana" }, lives: 2, triples: 1, statistics: new Dictionary<string, int> { { "Year", 2024 } });
        ToMenu();
        Run("send rankingButton OnClickButtonChangeScene", "frames 2", "send facebookLogIn LogOnFacebook", "frames 10");
        Assert.True(Loader.otherFacePanel.activeSelf);
        Run("send terms Substitute", "frames 10");
        Assert.False(Loader.otherFacePanel.activeSelf);
        Assert.Equal("Standard", SavedData()["equippedWeapon"]);
        Assert.Equal(70, SavedCrystals());
        List<ItemInstance> items = SavedItems();
        Assert.Contains(items, i => i.DisplayName == "Banana");
        Assert.Equal((2, 1), (items.Single(i => i.ItemId == "Extra Life").RemainingUses, items.Single(i => i.ItemId == "Triple Crystals").RemainingUses));
        Assert.Equal(2024, SavedStatistic("Year"));
    }

    [Fact]
    public void Facebook_social_calls_reach_Facebook_and_friends_are_listed_a_line_each()
    {
        ToMenuThroughFacebook();
        Run("send Facebook GetFriendsPlayingThisGame", "frames 2");
        // Friends playing the game are listed one per line, each followed by a newline.
        Assert.Equal("Bia\nCaio\n", Get<FacebookScript>("Facebook").FriendsText.text);
        Run("send Facebook FacebookShare", "send Facebook FacebookGameRequest", "send Facebook FacebookInvite", "send Facebook FacebookLogout");
        Assert.True(Logged("FB.ShareLink") && Logged("FB.AppRequest") && Logged("FB.Mobile.AppInvite") && Logged("FB.LogOut"));
        // Logging out signs out of both Facebook and PlayFab.
        Assert.False(FB.IsLoggedIn || FacebookAndPlayFabInfo.isLoggedOnPlayFab);
    }

    [Fact]
    public void Gift_gives_crystals_locks_for_the_cooldown_and_saves_the_unlock_time()
    {
        ToMenu();
        Run("frames 2", "send giftButton ClickGiftButton");
        var reward = Get<RewardAds>("giftButton");
        Assert.True(reward.giftPanel.activeSelf);
        // Claiming the gift gives 30 crystals, locks it, sets the unlock time 5.9 to 6 hours
        // ahead, saves locked as True and saves the unlock hour as the Hour statistic. Clicking
        // again then leaves the panel closed.
        Run("send giftButton ClickCrystalGain", "frames 3");
        Assert.Equal((30, 30), (Player.coin, SavedCrystals()));
        Assert.True(reward.locked && RewardInfo.locked);
        Assert.InRange((reward.unlockGiftTime - DateTime.UtcNow).TotalHours, 5.9, 6);
        Assert.Equal("True", SavedData()["locked"]);
        Assert.Equal(reward.unlockGiftTime.Hour, SavedStatistic("Hour"));
        Run("send giftButton ClickGiftButton");
        Assert.False(reward.giftPanel.activeSelf);

        Fresh();
        ToMenu();
        // A rewarded ad for GiftRewardTime is logged, and 60 crystals end up both on the player
        // and the backend.
        Run("frames 2", "send giftButton ShowRewardedAd GiftRewardTime", "frames 3");
        Assert.True(Logged("Ad shown: GiftRewardTime"));
        Assert.Equal((60, 60), (Player.coin, SavedCrystals()));
    }

    [Fact]
    public void Gift_unlocks_when_the_server_clock_passes_the_unlock_time()
    {
        // A saved unlock date far in the future keeps the gift locked, so the button opens no
        // panel.
        Returning(flags: new Dictionary<string, string> { { "locked", "True" } },
            statistics: new Dictionary<string, int> { { "Year", 2100 }, { "Month", 1 }, { "Day", 1 } });
        ToMenu();
        Run("frames 2", "send giftButton ClickGiftButton");
        var reward = Get<RewardAds>("giftButton");
        Assert.True(reward.locked);
        Assert.False(reward.giftPanel.activeSelf);

        Fresh();
        // An unlock date already in the past clears the lock within two frames.
        Returning(flags: new Dictionary<string, string> { { "locked", "True" } },
            statistics: new Dictionary<string, int> { { "Year", 2020 }, { "Month", 1 }, { "Day", 1 } });
        ToMenu();
        reward = Get<RewardAds>("giftButton");
        Run("frames 2");
        Assert.False(reward.locked);
        // 0.01 hours is a 36-second cooldown. The new lock still holds after 1700 frames and is
        // gone 150 frames later, when the panel opens again.
        reward.cooldownTimeHour = 0.01f;
        Run("send giftButton ClickGiftButton", "send giftButton ClickCrystalGain", "frames 1700");
        Assert.True(reward.locked);
        Run("frames 150", "send giftButton ClickGiftButton");
        Assert.False(reward.locked);
        Assert.True(reward.giftPanel.activeSelf);
    }

    [Fact]
    public void Menu_plays_its_music_and_ambience_shows_the_coins_and_sounds_its_buttons()
    {
        ToMenu();
        AudioSource music = Get<AudioSource>("musicGame"), ambience = Get<AudioSource>("AmbientSounds");
        Assert.Equal(("Soundtrack_MainMenu", "ambientHome"), (music.clip.name, ambience.clip.name));
        Assert.True(music.isPlaying && ambience.isPlaying);
        Assert.True(Get<CoinUI>("coinUI").coinPanel.activeSelf);
        // coinText shows the new 77 after a frame. The plank button plays btPlank, and the play
        // button switches the music to inGameMusic.
        Player.coin = 77;
        Run("frames 1", "send storeButton ButtonPlankMenu");
        Assert.Equal("77", Get<Text>("coinText").text);
        Assert.Equal("btPlank", Get<AudioSource>("SoundEffects").clip.name);
        Run("send playButton ButtonPlay");
        Assert.Equal("inGameMusic", music.clip.name);
    }

    [Fact]
    public void Credits_and_Instagram_give_fifty_crystals_once_each()
    {
        ToMenu();
        var prizes = Get<PlayFabFacebookLogin>("Facebook");
        // Opening the credits twice gives 50 only once and hides the credits prize marker.
        Run("send credits buttonOpenCredits", "frames 2", "send credits buttonOpenCredits", "frames 2");
        Assert.Equal((50, true, false, true), (Player.coin, Player.credits, prizes.creditsPrize.activeSelf, prizes.instaPrize.activeSelf));
        Assert.True(Get<creditsScript>("credits").creditsPanel.activeSelf);
        // Two Instagram visits open the link each time but add only 50 more, hiding its marker.
        // The backend then holds 100 crystals with credits and insta saved as True.
        Run("send instagram InstagramButton https://www.instagram.com/", "frames 2", "send instagram InstagramButton https://www.instagram.com/", "frames 2");
        Assert.True(Logged("Application.OpenURL https://www.instagram.com/"));
        Assert.Equal((100, true, false), (Player.coin, Player.insta, prizes.instaPrize.activeSelf));
        Assert.Equal((100, "True", "True"), (SavedCrystals(), SavedData()["credits"], SavedData()["insta"]));
    }

    [Fact]
    public void Options_switch_save_and_reach_the_game_and_buttons()
    {
        ToMenu();
        Run("send optionsButton OnClickButtonChangeScene", "frames 2");
        var options = Get<OptionsScript>("optionsScript");
        Assert.True(options.facebookLogIn.activeSelf && !options.facebookButtons.activeSelf);
        // Each switch flips its setting from the saved False. Music, effects and ambience go to
        // volume 0, their switches go off, the hand switch goes on, and all four flags are saved
        // as True.
        Run("send optionsScript MusicButton", "send optionsScript SfxButton", "send optionsScript VibrateButton", "send optionsScript LeftHand", "frames 3");
        Assert.Equal((0f, 0f, 0f), (Get<AudioSource>("musicGame").volume, Get<AudioSource>("SoundEffects").volume, Get<AudioSource>("AmbientSounds").volume));
        Assert.Equal((false, false, false, true), (options.musicOn.activeSelf, options.sfxOn.activeSelf, options.vibrateOn.activeSelf, options.handOn.activeSelf));
        Dictionary<string, string> saved = SavedData();
        Assert.Equal(new[] { "True", "True", "True", "True" }, new[] { "music", "soundFX", "vibrate", "leftHand" }.Select(k => saved[k]));
        // With vibrate saved as True the button does not vibrate; switching it back logs a 55 ms
        // vibration.
        Run("send backButton ButtonClickVibrate");
        Assert.False(Logged("Vibrate"));
        Run("send optionsScript VibrateButton", "send backButton ButtonClickVibrate");
        Assert.True(Logged("Vibrate 55 ms"));
        // The left-hand setting carries into the game scene, where accessoriesButton sits at x =
        // 390.
        Run("send backButton OnClickButtonChangeScene", "frames 2", "send playButton OnClickButtonChangeScene", "frames 2");
        Assert.Equal(390, Host.Newest("accessoriesButton").transform.localPosition.x);
    }

    [Fact]
    public void Options_open_with_the_saved_switches()
    {
        // Music, vibrate and leftHand saved as True open with music and vibrate off and the hand
        // on. Music volume is 0 and effects volume is 1.
        Returning(flags: new Dictionary<string, string> { { "music", "True" }, { "vibrate", "True" }, { "leftHand", "True" } });
        ToMenu();
        Run("send optionsButton OnClickButtonChangeScene", "frames 2");
        var options = Get<OptionsScript>("optionsScript");
        Assert.Equal((false, true, false, true), (options.musicOn.activeSelf, options.sfxOn.activeSelf, options.vibrateOn.activeSelf, options.handOn.activeSelf));
        Assert.Equal((0f, 1f), (Get<AudioSource>("musicGame").volume, Get<AudioSource>("SoundEffects").volume));
    }

    [Fact]
    public void Screens_change_load_once_and_the_black_panel_goes_at_its_event()
    {
        ToMenu();
        Run("send rankingButton OnClickButtonChangeScene", "frames 2");
        // A scene change replaces the current screen rather than stacking on it.
        Assert.True(Loaded("highscore") && !Loaded("mainMenu"));
        Run("send backButton OnClickButtonChangeScene", "frames 2");
        Assert.True(Loaded("mainMenu") && !Loaded("highscore"));
        // Loading mainMenu while it is already loaded still leaves a single mainMenuPlayOnAwake
        // object.
        Loader.Load("mainMenu");
        Run("frames 2");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "mainMenuPlayOnAwake");
        // The black panel plays openingBlackPanel, and its DestroyBlackPanel event removes it a
        // frame later.
        Run("send blackPanel ShowBlackPanel", "frames 1");
        Assert.Equal("openingBlackPanel", Get<Animator>("panelBlack").state);
        Run("send panelBlack DestroyBlackPanel", "frames 1");
        Assert.True(Host.Newest("panelBlack") == null);
    }
}
