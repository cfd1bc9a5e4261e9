/*
 * Checks the start-up scene, from a first launch through the terms screen and Facebook panel to
 * the main menu. Launch or Returning sets up a new or a returning player. Run advances frames or
 * sends named messages given as command strings. Get, SavedData and Loaded then read back scene
 * components, saved player data and loaded scenes. Each test lets the scene run for some frames
 * before it asserts, because the sign-in and loading steps are only finished after those frames.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;
using Xunit;

public class StartUpTests : GameTest
{
    [Fact]
    public void New_player_signs_in_as_guest_saves_the_defaults_and_sees_the_terms()
    {
        Launch();
        Run("frames 60");
        var loader = Get<SceneLoader>("sceneLoader");
        // A first launch has no saved account, so a guest sign-in must still leave a logged-in
        // flag and a non-empty PlayFab id.
        Assert.True(FacebookAndPlayFabInfo.logged);
        Assert.NotEqual("", FacebookAndPlayFabInfo.userPlayFabId);
        Assert.True(loader.panel.activeSelf);
        Assert.False(loader.facePanel.activeSelf);
        Assert.Equal("Standard", Player.equippedWeapon);
        // The defaults are checked in the saved data as well as in memory: a weapon of "Standard"
        // and terms stored as the string "False".
        Dictionary<string, string> saved = SavedData();
        Assert.Equal("Standard", saved["equippedWeapon"]);
        Assert.Equal("False", saved["terms"]);
    }

    [Fact]
    public void Returning_player_who_took_the_terms_sees_the_Facebook_panel()
    {
        // Returning sets up a player whose saved data already records the terms as accepted, so
        // the terms panel stays hidden.
        Returning();
        Run("frames 60");
        var loader = Get<SceneLoader>("sceneLoader");
        Assert.False(loader.panel.activeSelf);
        Assert.True(loader.facePanel.activeSelf);
        Assert.False(Loaded("mainMenu"));
    }

    [Fact]
    public void Player_signed_in_to_Facebook_reaches_the_menu_half_a_second_after_loading()
    {
        // The Facebook login has to happen before Returning so that start-up already finds a
        // signed-in user.
        FB.LogInWithReadPermissions(null, null);
        Returning();
        // The menu must not be loaded after 20 frames but must be by 35, which brackets the
        // half-second delay named in the test.
        Run("frames 20");
        Assert.False(Loaded("mainMenu"));
        Run("frames 15");
        Assert.True(Loaded("mainMenu"));
        Assert.False(Get<SceneLoader>("sceneLoader").facePanel.activeSelf);
    }

    [Fact]
    public void Inventory_sets_coins_weapons_lives_and_triples_and_trims_the_not_bought_lists()
    {
        // Owned weapons are listed after the "Standard" one every player has, so three saved
        // weapons give four bought items.
        Returning(crystals: 120, weapons: new[] { "Banana", "Carrot", "LD_Boat" }, lives: 2, triples: 3);
        Run("frames 60");
        Player p = Player;
        Assert.Equal(120, p.coin);
        Assert.Equal(new[] { "Standard", "Banana", "Carrot", "LD_Boat" }, p.buyedItems);
        // Lives and triples above zero also set the matching acquired flags, and the accessory ids
        // must match the player's own.
        Assert.Equal((2, 3, true, true), (p.lifeAmount, p.tripleAmount, p.waterAcquired, p.tripleAcquired));
        Assert.Equal(p.accLife, p.acc.lifeId);
        Assert.Equal(p.accTriple, p.acc.tripleId);
        // Owned weapons are removed from the not-bought lists, so buying Carrot leaves it out of
        // the rare list checked below.
        Assert.Equal((14, 15, 15), (p.notBuyedItemsCommon.Count, p.notBuyedItemsRare.Count, p.notBuyedItemsLegendary.Count));
        Assert.DoesNotContain("Carrot", p.notBuyedItemsRare);
    }

    [Fact]
    public void Player_without_accessories_has_none_counted()
    {
        Returning(weapons: new[] { "Bone" });
        Run("frames 60");
        Assert.Equal((0, 0, false, false, false), (Player.lifeAmount, Player.tripleAmount, Player.waterAcquired, Player.tripleAcquired, Player.randomWeaponAcquired));
    }

    [Fact]
    public void Saved_flags_options_and_statistics_are_loaded()
    {
        // Flags and options come back from saved strings, and the reward unlock time is rebuilt
        // from the six date statistics.
        Returning(flags: new Dictionary<string, string> { { "music", "True" }, { "noAds", "True" }, { "locked", "True" }, { "equippedWeapon", "Bone" } },
            statistics: new Dictionary<string, int> { { "highscore", 40 }, { "waveHighscore", 3 }, { "stageHighscore", 12 }, { "Year", 2030 }, { "Month", 5 }, { "Day", 6 }, { "Hour", 7 }, { "Minute", 8 }, { "Second", 9 } });
        Run("frames 60");
        Player p = Player;
        // soundFX was not saved, so it must stay false.
        Assert.Equal(("Bone", true, true, false), (p.equippedWeapon, p.music, p.noAds, p.soundFX));
        Assert.True(RewardInfo.locked);
        Assert.Equal((40, 3, 12), (p.savedScore, p.savedWaveScore, p.savedStageScore));
        Assert.Equal(new DateTime(2030, 5, 6, 7, 8, 9), RewardInfo.unlockGiftTime);
        Assert.Equal(0, p.opt.music.volume);
    }

    [Fact]
    public void Terms_accept_needs_the_box_ticked_then_saves_and_opens_the_Facebook_panel()
    {
        Launch();
        Run("frames 60");
        Button accept = Get<Button>("acceptButton");
        Assert.False(accept.interactable);
        // CheckButton toggles the tick box, so two sends return the accept button to disabled and
        // a third enables it again.
        Run("send terms CheckButton", "frames 1");
        Assert.True(accept.interactable);
        Run("send terms CheckButton", "frames 1");
        Assert.False(accept.interactable);
        Run("send terms CheckButton", "send terms AcceptButton", "frames 3");
        var loader = Get<SceneLoader>("sceneLoader");
        Assert.True(loader.facePanel.activeSelf);
        // After acceptance the terms panel is destroyed rather than hidden, so the Unity reference
        // compares equal to null.
        Assert.True(loader.panel == null);
        Assert.Equal("True", SavedData()["terms"]);
    }

    [Fact]
    public void Terms_deny_quits()
    {
        Launch();
        // Denying the terms should be seen only through the logged Application.Quit call.
        Run("frames 60", "send terms DeniedButton");
        Assert.True(Logged("Application.Quit"));
    }
}
