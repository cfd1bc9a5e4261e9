/*
 * Checks the store scene: weapon previews, equipping and buying, the three-tier random weapon
 * pages, accessories, real-money products and the ad counter. ToStore reaches the store from the
 * main menu and can open a tab. Page drags the page panel and waits for it to snap. Results are
 * read from the Player, the saved crystals and uses, and the host log. Purchases go through a
 * backend, so several tests check that a refused purchase leaves coins, owned items and saved data
 * as they were.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Resolved again on each use, so it follows whatever scene object is current after a scene
    /// change.
    /// </summary>
    static StoreBuy Store { get { return Get<StoreBuy>("scriptStore"); } }
    static AccessoryButton Accessories { get { return Get<AccessoryButton>("accessories"); } }

    static void ToStore(string tab = null)
    {
        ToMenu();
        // Three frames give the store scene time to load before a tab message is sent to its
        // script.
        Run("send storeButton OnClickButtonChangeScene", "frames 3");
        if (tab != null) Run("send scriptStore " + tab, "frames 1");
    }

    static void Page(float dx)
    {
        // Drag is bracketed by StartDrag and EndDrag as a user would do it, and the 40 frames let
        // the panel finish snapping to the nearest tier before a test reads it.
        Run("send scriptStore StartDrag", "drag pagesPanel " + dx, "frames 2", "send scriptStore EndDrag", "frames 40");
    }

    /// <summary>
    /// Counts only exact log lines, so a test can tell how many times one message was written.
    /// </summary>
    static int Count(string line) { return Host.Log.Count(l => l == line); }

    [Fact]
    public void Weapons_are_chosen_equipped_and_bought_by_name_or_at_random()
    {
        Returning(crystals: 2000, weapons: new[] { "Banana" });
        ToStore();
        var pages = Get<StoreButtonPages>("scriptStore");
        Run("send scriptStore PackageButtonClick");
        Assert.True(pages.acessoriesWindow.activeSelf && pages.blue.activeSelf && !pages.weaponsWindow.activeSelf);
        Run("send scriptStore CashButtonClick", "send scriptStore WeaponButtonClick", "frames 1");
        Assert.True(pages.weaponsWindow.activeSelf && pages.yellow.activeSelf && !pages.cashWindow.activeSelf);

        Run("send Banana OnClickEquipWeapon Banana", "frames 2");
        // Equipping an owned weapon changes the player, the store preview and the saved equipped
        // weapon together.
        Assert.Equal(("Banana", "Banana", "Banana"), (Player.equippedWeapon, Store.preview.sprite.name, SavedData()["equippedWeapon"]));
        // Moving to a later page before selecting Carrot checks that an unowned weapon shows only
        // its shadow preview and its 800 price.
        Page(-1200);
        Run("send Carrot OnClickEquipWeapon Carrot");
        StoreBuy buy = Get<StoreBuy>("ButtonBuyWeapon");
        Assert.Equal(("shadow", 800, "800"), (Store.preview.sprite.name, buy.price, buy.priceGreen1.text));
        Page(1200);
        Run("send ButtonBuyWeapon OnClickButtonBuySelectedItem", "frames 2");
        // Starting at 2000 crystals, buying Carrot for 800 leaves 1200, both in memory and in
        // saved crystals, and equips it.
        Assert.Equal(("Carrot", 1200, 1200), (Player.equippedWeapon, Player.coin, SavedCrystals()));
        Assert.Contains("Carrot", Player.buyedItems);
        Assert.DoesNotContain("Carrot", Player.notBuyedItemsRare);
        Assert.Equal("Carrot", Store.randomPanel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.False(Get<StoreBuy>("Carrot").locked);
        // The panel that shows the new weapon must have hidden itself after 101 more frames.
        Run("frames 101");
        Assert.False(Store.randomPanel.activeSelf);

        // Dragging -1200 from the first page lands on the rare tier, so the draw costs 400: 1200 -
        // 400 = 800 left. The weapon won comes from the rare list, which shrinks by one to 14.
        Page(-1200);
        string[] rare = Player.notBuyedItemsRare.ToArray();
        Run("send scriptStore OnClickButtonBuyRandomItem", "frames 2");
        string won = Player.buyedItems.Last();
        Assert.Contains(won, rare);
        Assert.Equal((won, 800, 14), (Player.equippedWeapon, Player.coin, Player.notBuyedItemsRare.Count));
    }

    [Fact]
    public void Weapon_purchases_that_the_backend_refuses_change_nothing()
    {
        Returning(crystals: 100);
        ToStore();
        // Both the random draw and the LD_Boat purchase are refused, giving one "Failed to
        // purchase" line each and leaving only the Standard weapon.
        Page(-2200);
        Run("send scriptStore OnClickButtonBuyRandomItem", "frames 2", "send LD_Boat OnClickEquipWeapon LD_Boat", "send ButtonBuyWeapon OnClickButtonBuySelectedItem", "frames 2");
        Assert.Equal(2, Count("Failed to purchase"));
        Assert.Equal(new[] { "Standard" }, Player.buyedItems);
        Assert.Equal(("Standard", 100, 100), (Player.equippedWeapon, Player.coin, SavedCrystals()));
        Assert.False(Store.randomPanel.activeSelf);
    }

    [Fact]
    public void The_page_panel_snaps_to_three_tiers()
    {
        ToStore();
        var scroll = Get<ScrollRectStore>("scriptStore");
        // Drags add up from wherever the last one left the panel: -100 stays on tier 0, -800
        // reaches tier 1, a further -1100 reaches tier 2, and +2500 is clamped back to tier 0.
        foreach ((float drag, int tier, int price, string catalog) in new[] { (-100f, 0, 200, "Random Common"), (-800f, 1, 400, "Random Rare"), (-1100f, 2, 800, "Random Legendary"), (2500f, 0, 200, "Random Common") })
        {
            Page(drag);
            Assert.Equal((tier, price, catalog, price.ToString()), (scroll.itemType, Store.randomPrice, Store.randomCatalogVersion, Store.pricePurple2.text));
            // Each tier is a page 1080 wide, so tier 2 sits at -2160.
            Assert.Equal(-1080 * tier, scroll.panel.anchoredPosition.x, 0);
            Assert.True(scroll.docs[tier].activeSelf);
            // Exactly one page indicator is lit, the one for the current tier.
            Assert.Single(scroll.docs, d => d.activeSelf);
        }
    }

    [Fact]
    public void Weapon_buttons_show_owned_ones_and_lock_the_others()
    {
        Returning(weapons: new[] { "Banana", "LD_Boat" });
        ToStore();
        var show = Get<ShowButtons>("scriptStore");
        foreach (Button b in show.buttons)
        {
            // Standard counts as owned even though only Banana and LD_Boat were saved.
            bool owned = new[] { "Standard", "Banana", "LD_Boat" }.Contains(b.name);
            Assert.Equal(owned ? show.acquiredImg : show.blockedImg, b.GetComponent<Image>().sprite);
            Assert.Equal(owned ? Color.white : Color.black, b.transform.GetChild(0).GetComponent<Image>().color);
            Assert.Equal(!owned, b.GetComponent<StoreBuy>().locked);
        }
        // For an unowned weapon the buy button and price appear; for an owned one the buy button
        // is disabled and no unlock text appears.
        show.HideButton("Carrot");
        Assert.True(show.BuyButton.GetComponent<Image>().enabled && show.txtPrice.activeSelf);
        show.HideButton("Banana");
        Assert.False(show.BuyButton.GetComponent<Button>().enabled || show.txtUnlock.activeSelf);
    }

    [Fact]
    public void Accessories_are_bought_first_through_the_catalog_then_again_through_the_cloud()
    {
        Returning(crystals: 3300);
        ToStore("PackageButtonClick");
        Run("send accessories RandomWeaponButton");
        // The random weapon accessory costs 3000, so 3300 crystals leave 300 after buying it.
        Assert.Equal("3000", Accessories.priceTXT.text);
        Run("send accessories YesButton", "frames 2");
        Assert.Equal((true, 300, "ON"), (Player.randomWeaponAcquired, Player.coin, Accessories.onOffTXT.text));
        // Once owned, pressing the button again toggles the feature off and saves "False" instead
        // of buying a second time.
        Run("send accessories RandomWeaponButton", "frames 2");
        Assert.Equal((false, "OFF", "False"), (Player.randomWeapon, Accessories.onOffTXT.text, SavedData()["randomWeapon"]));

        // Each life costs 50, so two buys take 300 down to 200, and two uses are saved. The
        // changeState message is sent to the animation between the two buys.
        Run("send accessories WaterOfLifeButton", "send accessories YesButton", "frames 2", "send lifeAnim changeState",
            "send accessories WaterOfLifeButton", "send accessories YesButton", "frames 2");
        Assert.Equal((2, "2", 200, 2), (Player.lifeAmount, Accessories.lifeText.text, Player.coin, SavedUses("Extra Life")));
        Assert.True(Accessories.lifeAnim.activeSelf);
        // Two triple-crystal buys at 50 each take 200 down to 100, which the saved crystals must
        // also show.
        Run("send accessories Crystal3xButton", "send accessories YesButton", "frames 2", "send tripleAnim changeState",
            "send accessories Crystal3xButton", "send accessories YesButton", "frames 2");
        Assert.Equal((2, "2", 100, 2), (Player.tripleAmount, Accessories.tripleText.text, Player.coin, SavedUses("Triple Crystals")));
        Assert.Equal(100, SavedCrystals());

        // Choosing No closes the confirmation and clears the pending triple-crystal choice without
        // buying.
        Run("send tripleAnim changeState", "send accessories Crystal3xButton", "send accessories NoButton");
        Assert.False(Accessories.confirmPanel.activeSelf || Accessories.confirm3xCrystal);
    }

    [Fact]
    public void Accessories_need_enough_crystals()
    {
        Returning(crystals: 40);
        ToStore("PackageButtonClick");
        Run("send accessories WaterOfLifeButton", "send accessories YesButton", "frames 2");
        Assert.Equal("noMoneyAnim", Accessories.animCantBuy.state);
        // The animation state is cleared so that the second check sees a new trigger and not the
        // one left from the first.
        Accessories.animCantBuy.state = null;
        Run("send accessories NoButton", "send accessories RandomWeaponButton", "send accessories YesButton", "frames 2");
        Assert.Equal("noMoneyAnim", Accessories.animCantBuy.state);
        Assert.Equal((0, false, 40), (Player.lifeAmount, Player.randomWeaponAcquired, SavedCrystals()));
    }

    [Fact]
    public void Random_weapons_show_as_owned_only_once_the_backend_sold_them()
    {
        Returning(crystals: 100);
        ToStore("PackageButtonClick");
        // Only the in-memory coins are raised; the backend still sees 100 crystals and refuses the
        // sale, so the store must not show the weapon as owned.
        Player.coin = 5000;
        Run("send accessories RandomWeaponButton", "send accessories YesButton", "frames 2");
        Assert.True(Logged("Insufficient funds"));
        Assert.True(Accessories.randomPriceIcon.activeSelf);
        Assert.False(Accessories.randomIndicator.activeSelf || Player.randomWeaponAcquired);

        Fresh();
        // 3000 crystals exactly covers the price, so this time the sale goes through and the ON
        // indicator replaces the price icon.
        Returning(crystals: 3000);
        ToStore("PackageButtonClick");
        Run("send accessories RandomWeaponButton", "send accessories YesButton", "frames 2");
        Assert.Equal(("ON", "on"), (Accessories.onOffTXT.text, Accessories.randomIndicator.transform.GetChild(0).GetComponent<Image>().sprite.name));
        Assert.True(Accessories.randomIndicator.activeSelf);
        Assert.False(Accessories.randomPriceIcon.activeSelf);
    }

    [Fact]
    public void Cash_purchases_answer_unpaid_and_restore_is_not_supported()
    {
        ToStore("CashButtonClick");
        foreach (string buy in new[] { "Buy400Crystals", "Buy2200Crystals", "Buy4800Crystals", "Buy13200Crystals", "BuyStarterPack", "BuyNoAds" })
            Run("send purchaser " + buy, "frames 2");
        Assert.Equal(6, Host.Log.Count(l => l.StartsWith("OnPurchaseFailed")));
        Assert.Equal((0, 0, false, false), (Player.coin, SavedCrystals(), Player.noAds, Player.starterPack));
        Run("send purchaser RestorePurchases");
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void Paid_products_grant_crystals_the_starter_pack_and_no_ads()
    {
        ToStore("CashButtonClick");
        var purchaser = Get<Purchaser>("purchaser");
        int total = 0;
        foreach (int crystals in new[] { 400, 2200, 4800, 13200 })
        {
            // A payment is queued before each purchase expected to succeed; without it the
            // purchase fails as in the test above.
            StandInStore.PayNextPurchase();
            Run("send purchaser Buy" + crystals + "Crystals", "frames 2");
            total += crystals;
            // Totals add up to 400, 2600, 7400 and 20600, and each pack plays the animation named
            // after its crystal amount.
            Assert.Equal((total, total, "crystalAnim" + crystals), (Player.coin, SavedCrystals(), purchaser.animCrystal.state));
        }
        string[] legendary = Player.notBuyedItemsLegendary.ToArray();
        StandInStore.PayNextPurchase();
        Run("send purchaser BuyStarterPack", "frames 3");
        string weapon = Player.buyedItems.Last();
        Assert.Contains(weapon, legendary);
        // The starter pack adds 2600 crystals, one legendary weapon with one saved use, and the
        // starter-pack flag.
        Assert.Equal((total + 2600, true), (Player.coin, Player.starterPack));
        Assert.Equal(1, SavedUses(weapon));
        Assert.Equal(weapon, Host.Newest("starterPackPanel").transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        StandInStore.PayNextPurchase();
        Run("send purchaser BuyNoAds", "frames 2");
        Assert.True(Player.noAds);
        Assert.Equal("True", SavedData()["noAds"]);
        // Both the no-ads and the pack buttons change their label and stop being interactable once
        // no-ads is bought.
        foreach (string button in new[] { "adsButton", "packButton" })
            Assert.Equal("Purschased", Host.Newest(button).transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(Get<Button>("adsButton").interactable || Get<Button>("packButton").interactable);
    }

    [Fact]
    public void Every_fifth_screen_shows_an_ad_unless_ads_were_bought_and_the_store_video_pays()
    {
        ToMenu();
        var ads = Get<RandomADs>("scriptSave");
        ads.RewardShowCount = 0;
        int shown = Count("Ad shown: video");
        // Four scene changes raise the counter from 0 to 4 without showing an ad.
        Run("send rankingButton OnClickButtonChangeScene", "frames 2", "send backButton OnClickButtonChangeScene", "frames 2",
            "send optionsButton OnClickButtonChangeScene", "frames 2", "send backButton OnClickButtonChangeScene", "frames 2");
        Assert.Equal(4, ads.RewardShowCount);
        // Loading the game-over scene is the fifth screen, so one video ad is shown and the
        // counter goes back to 0.
        SceneManager.LoadScene("gameOver", LoadSceneMode.Additive);
        Run("frames 3");
        Assert.Equal((shown + 1, 0), (Count("Ad shown: video"), ads.RewardShowCount));

        Player.noAds = true;
        // With no-ads bought, the counter still reaches 5 on the next screen but no ad is shown.
        ads.RewardShowCount = 4;
        Run("send storeButton OnClickButtonChangeScene", "frames 3");
        Assert.Equal((shown + 1, 5), (Count("Ad shown: video"), ads.RewardShowCount));
        // A rewarded video from the store pays 20 crystals, saved as well as held by the player.
        Run("send videoReward ShowRewardedAd rewardedVideo", "frames 3");
        Assert.Equal((20, 20, "RewardCrystalAnim"), (Player.coin, SavedCrystals(), Get<RewardAds>("videoReward").animCrystalStore.state));
    }
}
