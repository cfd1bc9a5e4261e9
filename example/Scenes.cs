// The host's part of the Unity project: the scenes and prefabs, built with the fewest objects that
// the scripts need and named as the scripts find them. The inspector's values are set here. Missing
// art and sound are blank placeholders: a Sprite or AudioClip with a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Register ties each scene builder and enemy factory to the name it is loaded by. Each builder
    /// creates its objects at the root or under the parent it is given, then sets the references
    /// between them that the inspector would.
    /// </summary>
    public static class Scenes
    {
        /// <summary>"Standard", then the common, rare and legendary weapons of Player's not-bought
        /// lists as its inventory load fills them for an empty inventory.</summary>
        public static string[][] WeaponTiers;

        public static void Register()
        {
            // A Player exists here only to have its private InventorySuccess, reached by
            // reflection, fill the not-bought lists from an empty inventory with 0 CR. The tiers
            // therefore come from Player's own code rather than from a second list kept in this
            // file.
            Player lists = Host.Prefab(() => new GameObject("weaponLists", typeof(Player))).GetComponent<Player>();
            typeof(Player).GetMethod("InventorySuccess", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lists, new object[]
            {
                new GetUserInventoryResult { Inventory = new List<ItemInstance>(), VirtualCurrency = new Dictionary<string, int> { { "CR", 0 } } }
            });
            // Tier order is relied on twice: GameScene flattens it into weaponSprites, and Store
            // uses the tier index for price, parent page and catalogVersion. Index 0 is Standard,
            // then common, rare and legendary.
            WeaponTiers = new[] { new[] { "Standard" }, lists.notBuyedItemsCommon.ToArray(), lists.notBuyedItemsRare.ToArray(), lists.notBuyedItemsLegendary.ToArray() };
            // These names must match the load and unload names passed to ChangeButton below; the
            // ranking scene, for example, is loaded as "highscore".
            Host.RegisterScene("loading", Loading);
            Host.RegisterScene("playerData", PlayerData);
            Host.RegisterScene("mainMenu", MainMenu);
            Host.RegisterScene("option", Option);
            Host.RegisterScene("highscore", Ranking);
            Host.RegisterScene("game", GameScene);
            Host.RegisterScene("gameOver", GameOver);
            Host.RegisterScene("store", Store);
            // Each slime is built by Enemy with pattern -1, which gives it SlimeRotation and no
            // boss settings.
            foreach (string slime in new[] { "SlimeBlue", "SlimeGreen", "SlimePinky", "SlimePurple", "SlimeYellow" })
                Host.RegisterResource("Enemy/Enemy/" + slime, () => Enemy(slime, -1));
            string[] bosses = { "Devil", "Pirate", "Tutu", "5Eyes", "Peixaralho", "Esguicho", "Cyclops", "Doctor" };
            for (int i = 0; i < bosses.Length; i++)
            {
                // The copy is needed because every closure over a for-loop variable shares that
                // one variable. Without it, each boss would run with i at 8 after the loop, and
                // bosses[8] is out of range.
                int pattern = i;
                // The pattern is the boss's position in the array, so "Devil" gets 0 and "5Eyes"
                // gets 3, the one Enemy gives slower speeds.
                Host.RegisterResource("Enemy/Boss/" + bosses[i], () => Enemy(bosses[pattern], pattern));
            }
        }

        // ---- helpers ----

        static GameObject Obj(string name, GameObject parent, params Type[] components)
        {
            var g = new GameObject(name, components);
            // With worldPositionStays false the child keeps its local values, so a new child sits
            // at its parent's origin. A null parent leaves the object at the root.
            if (parent != null) g.transform.SetParent(parent.transform, false);
            return g;
        }

        static GameObject Ui(string name, GameObject parent, params Type[] components)
        {
            // RectTransform is put first so that every UI object has one; the drag command moves
            // objects through it.
            return Obj(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
        }

        static Text Label(string name, GameObject parent) { return Ui(name, parent, typeof(Text)).GetComponent<Text>(); }

        static GameObject Off(GameObject g)
        {
            // Returning the object lets a hidden panel be created and assigned in one expression.
            g.SetActive(false);
            return g;
        }

        /// <summary>A private [SerializeField], as the inspector sets it.</summary>
        static void Set(object target, string field, object value)
        {
            // Private and public instance fields are both found by name. A misspelt name makes
            // GetField return null, and the SetValue call then throws when the scene is built.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>Fills the empty public Sprite and AudioClip fields with blanks named as the field.</summary>
        static T Blanks<T>(T component) where T : Component
        {
            // Only public fields of T that are still null are filled, so values already set are
            // kept. Music's mainMenuMusic, for example, becomes an AudioClip named "mainMenuMusic"
            // until it is renamed in PlayerData.
            foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
                if (f.FieldType == typeof(Sprite)) f.SetValue(component, new Sprite(f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(component, new AudioClip(f.Name));
            return component;
        }

        static GameObject ChangeButton(string name, string load, string unload, GameObject parent = null)
        {
            // A scene button carries a click sound and a ChangeScene that loads one scene and
            // unloads another. With no parent given, the button is placed at the root.
            GameObject b = Ui(name, parent, typeof(Image), typeof(Button), typeof(buttonSFX_Music), typeof(ChangeScene));
            b.GetComponent<ChangeScene>().loadName = load;
            b.GetComponent<ChangeScene>().unloadName = unload;
            return b;
        }

        // ---- scenes ----

        static void Loading()
        {
            Obj("LoadGame", null, typeof(LoadGame));
            Ui("loadingSlimes", null, typeof(Image), typeof(Animator), typeof(animLoadAwakeLoading));
        }

        static void PlayerData()
        {
            // PlayFabFacebookLogin looks this object up by the name "scriptSave", so the name must
            // stay as it is.
            Obj("scriptSave", null, typeof(Player), typeof(RandomADs));
            var level = Obj("scriptLevel", null, typeof(LevelDesign)).GetComponent<LevelDesign>();
            // The run starts at wave 1 of stage 1.
            level.wave = 1;
            level.stage = 1;
            var sfx = Blanks(Obj("SoundEffects", null, typeof(AudioSource), typeof(SoundEffects)).GetComponent<SoundEffects>());
            var music = Blanks(Obj("musicGame", null, typeof(AudioSource), typeof(Music)).GetComponent<Music>());
            // The blank clip is renamed after Blanks has run, so showing musicGame's AudioSource
            // reports the soundtrack's name.
            music.mainMenuMusic.name = "Soundtrack_MainMenu";
            AudioSource musicSource = music.GetComponent<AudioSource>();
            musicSource.clip = music.mainMenuMusic;
            // The menu music starts when this scene is built, not from a script.
            musicSource.Play();
            Blanks(Obj("AmbientSounds", null, typeof(AudioSource), typeof(AmbientSFX)).GetComponent<AmbientSFX>());
            var options = Obj("OptionsInfo", null, typeof(OptionsInfo)).GetComponent<OptionsInfo>();
            // OptionsInfo gets the same AudioSource instances that play the music and the effects.
            options.music = musicSource;
            options.audioSourceSFX = sfx.GetComponent<AudioSource>();
            Obj("AcessoriesInfo", null, typeof(AcessoriesInfo));
            Obj("TimeData", null, typeof(TimeData));

            var loader = Obj("sceneLoader", null, typeof(SceneLoader)).GetComponent<SceneLoader>();
            // The three panels are children of the loader and start hidden.
            loader.panel = Off(Ui("termsPanel", loader.gameObject));
            loader.facePanel = Off(Ui("facePanel", loader.gameObject));
            loader.otherFacePanel = Off(Ui("keepOrReplacePanel", loader.gameObject));
            var terms = Obj("terms", null, typeof(TermsAccept)).GetComponent<TermsAccept>();
            // The terms script and the loader hold the same panel object, so showing it through
            // one shows it for both.
            terms.panelTerms = loader.panel;
            terms.checkSprite = Off(Ui("checkBox", loader.panel, typeof(Image)));
            terms.bt_Accept = Ui("acceptButton", loader.panel, typeof(Image), typeof(Button)).GetComponent<Button>();
            // loader and facePanel are private fields, so they are set by reflection.
            Set(terms, "loader", loader);
            Set(terms, "facePanel", loader.facePanel);

            // The Facebook object carries both the PlayFab login and FacebookScript. Its prize
            // markers and friends label are created at the root.
            GameObject facebook = Obj("Facebook", null, typeof(PlayFabFacebookLogin), typeof(FacebookScript));
            facebook.GetComponent<FacebookScript>().FriendsText = Label("friendsText", null);
            facebook.GetComponent<PlayFabFacebookLogin>().instaPrize = Ui("instaPrize", null, typeof(Image));
            facebook.GetComponent<PlayFabFacebookLogin>().creditsPrize = Ui("creditsPrize", null, typeof(Image));
        }

        static void MainMenu()
        {
            Obj("mainMenuPlayOnAwake", null, typeof(mainMenuPlayOnAwake));
            GameObject gift = Ui("giftButton", null, typeof(Image), typeof(Button), typeof(Animator), typeof(RewardAds), typeof(GiftSprite));
            var reward = gift.GetComponent<RewardAds>();
            // A gift gives 30 crystals, or 60 when doubled, and has a 6-hour cooldown.
            reward.crystalGain = 30;
            reward.crystalGain2x = 60;
            reward.cooldownTimeHour = 6;
            reward.giftPanel = Off(Ui("giftPanel", null));
            // Blanks fills GiftSprite's empty Sprite and AudioClip fields. The button and the
            // animator are set afterwards, since they are neither type.
            var giftSprite = Blanks(gift.GetComponent<GiftSprite>());
            giftSprite.currentButton = gift.GetComponent<Button>();
            giftSprite.anim = gift.GetComponent<Animator>();

            var coins = Ui("coinUI", null, typeof(CoinUI)).GetComponent<CoinUI>();
            // The coin panel is hidden under coinUI, and the coin text sits inside it.
            coins.coinPanel = Off(Ui("coinPanel", coins.gameObject));
            Ui("coinText", coins.coinPanel, typeof(Text), typeof(CoinShow));

            // One Animator is shared by the credits and Instagram scripts through their private
            // crystalFaceAnim fields.
            Animator crystalFace = Ui("crystalFace", null, typeof(Animator)).GetComponent<Animator>();
            var credits = Obj("credits", null, typeof(creditsScript)).GetComponent<creditsScript>();
            credits.creditsPanel = Off(Ui("creditsPanel", null));
            Set(credits, "crystalFaceAnim", crystalFace);
            Set(Obj("instagram", null, typeof(InstagramScript)).GetComponent<InstagramScript>(), "crystalFaceAnim", crystalFace);

            // Each menu button unloads mainMenu as it loads its target scene.
            ChangeButton("playButton", "game", "mainMenu");
            ChangeButton("storeButton", "store", "mainMenu");
            ChangeButton("optionsButton", "option", "mainMenu");
            ChangeButton("rankingButton", "highscore", "mainMenu");
            // The black panel starts inactive and is referenced through blackPanelGameObject.
            Obj("blackPanel", null, typeof(blackPanel)).GetComponent<blackPanel>().blackPanelGameObject =
                Off(Ui("panelBlack", null, typeof(Image), typeof(Animator), typeof(DestroyPanel)));
            Ui("crystalAnim", null, typeof(Image), typeof(Animator), typeof(AwakeAnim), typeof(DestroyThisEventAnim));
        }

        static void Option()
        {
            var options = Obj("optionsScript", null, typeof(OptionsScript)).GetComponent<OptionsScript>();
            options.musicOn = Ui("musicOn", null, typeof(Image));
            options.sfxOn = Ui("sfxOn", null, typeof(Image));
            options.vibrateOn = Ui("onVibrate", null, typeof(Image));
            options.handOn = Ui("handOn", null, typeof(Image));
            // The log-in button also carries TermsAccept.
            options.facebookLogIn = Ui("facebookLogIn", null, typeof(Button), typeof(TermsAccept));
            options.facebookButtons = Ui("facebookButtons", null);
            // Only this back button gets MakeVibrate.
            ChangeButton("backButton", "mainMenu", "option").AddComponent<MakeVibrate>();
        }

        static void Ranking()
        {
            Obj("ranking", null, typeof(rankingCountOnAwakeADs));
            // This facebookLogIn has no field pointing to it; it exists only in the scene.
            Ui("facebookLogIn", null, typeof(Button), typeof(TermsAccept));
            ChangeButton("backButton", "mainMenu", "highscore");
        }

        static void GameScene()
        {
            // A single GameController object carries all five game scripts, so each can reach the
            // others with GetComponent.
            GameObject ctrl = Obj("GameController", null, typeof(GameUI), typeof(GameController), typeof(WeaponsSpawning), typeof(ObjectOnEnemy), typeof(BoomerangBezier));
            var controller = ctrl.GetComponent<GameController>();
            // The wave text parent starts hidden; its two labels are children of it.
            controller.goTXTWave = Off(Ui("waveText", null));
            controller.txtWaveLevel = Label("waveLevel", controller.goTXTWave);
            controller.txtWaveLevel2 = Label("waveLevelShadow", controller.goTXTWave);

            var ui = ctrl.GetComponent<GameUI>();
            Set(ui, "panelBoomerang", Ui("boomerangPanel", null));
            // Each boomerang icon is a prefab tagged "boomeCount".
            Set(ui, "iconBoomerang", Host.Prefab(() => new GameObject("boomeIcon", typeof(RectTransform), typeof(Image)) { tag = "boomeCount" }));
            // A used boomerang icon is white at 30% alpha, and an unused one is full white.
            Set(ui, "usedBoomerangIconColor", new Color(1, 1, 1, 0.3f));
            Set(ui, "boomerangIconColor", Color.white);
            // All five stage UIs start hidden.
            ui.uiStage1 = Off(Ui("uiStage1", null));
            ui.uiStage2 = Off(Ui("uiStage2", null));
            ui.uiStage3 = Off(Ui("uiStage3", null));
            ui.uiStage4 = Off(Ui("uiStage4", null));
            ui.uiStage5 = Off(Ui("uiStage5", null));

            var weapons = ctrl.GetComponent<WeaponsSpawning>();
            // The spawn point (0, -6, 0) is the same point as the curve's start below.
            Set(weapons, "boomerangSpawnPosition", new Vector3(0, -6, 0));
            // Sprites follow the flattened tiers: Standard is index 0, then every common weapon.
            // With three common weapons, for example, the first rare one would be at index 4.
            weapons.weaponSprites = WeaponTiers.SelectMany(t => t).Select(n => new Sprite(n)).ToArray();
            weapons.weapon = Host.Prefab(Boomerang);
            weapons.usedText = Off(Label("usedLifeText", null).gameObject);

            var spots = ctrl.GetComponent<ObjectOnEnemy>();
            // The crystal is tagged "Cristal"; the obstacle has no tag.
            spots.crystalPrefab = Host.Prefab(() => new GameObject("Crystal", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CristalDestroy)) { tag = "Cristal" });
            spots.obstaclePrefab = Host.Prefab(() => new GameObject("Obstacle", typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(ObstacleCollision)));
            // Twelve spots lie on a circle of radius 2.3, 30 degrees apart and clockwise from the
            // top. Spot 0 is at (0, 2.3), and spot 3 is at about (2.3, 0) with a rotation of -90.
            spots.positions = Enumerable.Range(0, 12).Select(i =>
            {
                Transform t = Obj("spot" + i, null).transform;
                t.position = new Vector3(2.3f * (float)Math.Sin(i * Math.PI / 6), 2.3f * (float)Math.Cos(i * Math.PI / 6), 0);
                t.rotation = Quaternion.Euler(0, 0, -30 * i);
                return t;
            }).ToArray();

            var curve = ctrl.GetComponent<BoomerangBezier>();
            // The curve runs from (0, -6) through control points (-3, -4.5) and (3, -3) to (0,
            // -2.1).
            curve.start = new Vector2(0, -6);
            curve.ctrl1 = Obj("bezierControl1", null).transform;
            curve.ctrl1.position = new Vector3(-3, -4.5f, 0);
            curve.ctrl2 = Obj("bezierControl2", null).transform;
            curve.ctrl2.position = new Vector3(3, -3, 0);
            curve.target = Obj("bezierTarget", null).transform;
            curve.target.position = new Vector3(0, -2.1f, 0);

            var background = Obj("Background_Jogo", null, typeof(SpriteRenderer), typeof(changeSpriteBG)).GetComponent<changeSpriteBG>();
            background.img = background.GetComponent<SpriteRenderer>();
            // Five backgrounds, named "Background_" plus the place.
            background.backgrounds = new[] { "Home", "Beach", "Swamp", "DeepOcean", "Cavern" }.Select(n => new Sprite("Background_" + n)).ToArray();

            var accessories = Ui("accessoriesPanel", null, typeof(AccessoriesPanel)).GetComponent<AccessoriesPanel>();
            accessories.panel = Ui("panelAccessories", accessories.gameObject);
            // The random-weapon indicator is nested under a "randomWeapon" object in the panel.
            accessories.activeRandom = Ui("indicator", Ui("randomWeapon", accessories.panel), typeof(Image)).GetComponent<Image>();
            GameObject life = Ui("extraLife", accessories.panel), triple = Ui("tripleCrystals", accessories.panel);
            accessories.activeLife = Ui("indicator", life, typeof(Image)).GetComponent<Image>();
            // The count labels for life and triple are created but not assigned to any field.
            Label("count", life);
            accessories.active3x = Ui("indicator", triple, typeof(Image)).GetComponent<Image>();
            Label("count", triple);

            GameObject tapText = Ui("tapText", null, typeof(DestroyTxt));
            // The tap prompt is a child of tapText, and DestroyTxt holds it.
            tapText.GetComponent<DestroyTxt>().txtTapToThrow = Label("tapToThrow", tapText).gameObject;
            Ui("waveStageText", null, typeof(Text), typeof(WaveStageShow));
            Ui("scoreText", null, typeof(Text), typeof(ScoreShow));
            Ui("fpsText", null, typeof(Text), typeof(FPSCounter));
            // Only this button is given a position, a local x of -390.
            Ui("accessoriesButton", null, typeof(Image), typeof(LeftHandScript)).transform.localPosition = new Vector3(-390, 0, 0);
        }

        /// <summary>Root "Boomerang" with the legendary particles; child 0 is the weapon that flies.</summary>
        static GameObject Boomerang()
        {
            // The root carries the particles and ParticlesBoomerang; the flying part is its child.
            var root = new GameObject("Boomerang", typeof(ParticleSystem), typeof(ParticlesBoomerang));
            GameObject weapon = Obj("Weapon", root, typeof(SpriteRenderer), typeof(Rigidbody2D));
            weapon.tag = "Boomerang";
            // Both colliders are of the same type and are told apart only by which field holds
            // them: the first added is halfCollider, the second boomerangCollider.
            var half = weapon.AddComponent<PolygonCollider2D>();
            var whole = weapon.AddComponent<PolygonCollider2D>();
            weapon.AddComponent<ParticleSystem>();
            var script = weapon.AddComponent<BoomerangScript>();
            script.halfCollider = half;
            script.boomerangCollider = whole;
            // The weapon spins at -15, is kicked straight down at (0, -5), and flies at a private
            // speed of 25.
            script.rotationSpeed = -15;
            script.kickForce = new Vector2(0, -5);
            Set(script, "boomerangSpeed", 25f);
            return root;
        }

        /// <summary>A slime (pattern below 0) or a boss with its BossRotation pattern: child 0 holds the
        /// animator, child 1 the collider.</summary>
        static GameObject Enemy(string name, int pattern)
        {
            // The root is tagged "Slime" and gets SlimeRotation when pattern is below 0, or
            // BossRotation otherwise.
            var root = new GameObject(name, typeof(WheelJoint2D), pattern < 0 ? typeof(SlimeRotation) : typeof(BossRotation)) { tag = "Slime" };
            GameObject body = Obj("Body", root, typeof(SpriteRenderer), typeof(Animator), typeof(DeathAnimationEnd));
            // Only the "Doctor" collider child is named "colliderDoctor". The child is tagged
            // "Slime" as the root is.
            Obj(name == "Doctor" ? "colliderDoctor" : "Collider", root, typeof(SpriteRenderer), typeof(PolygonCollider2D)).tag = "Slime";
            if (pattern >= 0)
            {
                var boss = root.GetComponent<BossRotation>();
                boss.index = pattern;
                boss.speedMin = 60;
                // Pattern 3 gets 20 for speedMax, speedAccel and speedDeAccel, and every other
                // boss gets 150, 40 and 40; speedMin is 60 for all.
                boss.speedMax = pattern == 3 ? 20 : 150;
                boss.speedAccel = pattern == 3 ? 20 : 40;
                boss.speedDeAccel = pattern == 3 ? 20 : 40;
                boss.timerReference = 3;
                boss.direction = 1;
                // doc is the body's Animator, not one on the root.
                boss.doc = body.GetComponent<Animator>();
            }
            return root;
        }

        static void GameOver()
        {
            Obj("gameOverSound", null, typeof(gameOverPlayOnAwake));
            Ui("gameOverScore", null, typeof(Text), typeof(gameoverScoreTxt));
            Ui("gameOverStage", null, typeof(Text), typeof(gameoverTxt));
            var records = Obj("records", null, typeof(Highscore)).GetComponent<Highscore>();
            // The two new-record markers start hidden under records.
            records.newRecordScore = Off(Ui("newRecordScore", records.gameObject));
            records.newRecordWave = Off(Ui("newRecordWave", records.gameObject));
            ChangeButton("menuButton", "mainMenu", "gameOver");
            // "Again" reloads the game scene and unloads gameOver.
            ChangeButton("againButton", "game", "gameOver");
        }

        static void Store()
        {
            GameObject script = Obj("scriptStore", null, typeof(ShowButtons), typeof(StoreBuy), typeof(ScrollRectStore), typeof(StoreButtonPages));
            var pages = script.GetComponent<StoreButtonPages>();
            // The store opens on the weapons page with the yellow panel; the other windows, their
            // markers and panels start hidden.
            pages.weaponsWindow = Ui("weaponsWindow", null);
            pages.acessoriesWindow = Off(Ui("accessoriesWindow", null));
            pages.cashWindow = Off(Ui("cashWindow", null));
            pages.weaponsOn = Ui("weaponsOn", null);
            pages.acessoriesOn = Off(Ui("accessoriesOn", null));
            pages.cashOn = Off(Ui("cashOn", null));
            pages.yellow = Ui("yellowPanel", null);
            pages.blue = Off(Ui("bluePanel", null));
            pages.green = Off(Ui("greenPanel", null));

            Image preview = Ui("preview", pages.weaponsWindow, typeof(Image)).GetComponent<Image>();
            GameObject particles = Obj("particles", pages.weaponsWindow, typeof(ParticleSystem));
            GameObject reveal = Off(Ui("randomPanel", null, typeof(HidePanel)));
            Ui("weaponImage", Ui("frame", reveal), typeof(Image));
            var shadow = new Sprite("shadow");
            // Every StoreBuy set up through seller shares one preview image, shadow sprite,
            // particle object and reveal panel, so any weapon button shows its result in the same
            // place.
            Func<GameObject, StoreBuy> seller = g =>
            {
                var s = g.GetComponent<StoreBuy>();
                s.preview = preview;
                s.shadowSprite = shadow;
                s.particles = particles;
                s.randomPanel = reveal;
                return s;
            };
            StoreBuy store = seller(script);
            store.standard = new Sprite("Standard");
            store.pricePurple1 = Label("pricePurple1", pages.weaponsWindow);
            store.pricePurple2 = Label("pricePurple2", pages.weaponsWindow);
            // The buy button is a StoreBuy of its own, with the green price labels as its
            // children.
            StoreBuy buy = seller(Ui("ButtonBuyWeapon", pages.weaponsWindow, typeof(Image), typeof(Button), typeof(StoreBuy)));
            buy.priceGreen1 = Label("priceGreen1", buy.gameObject);
            buy.priceGreen2 = Label("priceGreen2", buy.gameObject);

            var scroll = script.GetComponent<ScrollRectStore>();
            scroll.panel = Ui("pagesPanel", pages.weaponsWindow).GetComponent<RectTransform>();
            scroll.center = Ui("center", pages.weaponsWindow).GetComponent<RectTransform>();
            scroll.otherCenter = Ui("otherCenter", pages.weaponsWindow).GetComponent<RectTransform>();
            // otherCenter sits 400 to the right of center.
            scroll.otherCenter.anchoredPosition = new Vector2(400, 0);
            string[] tiers = { "Common", "Rare", "Legendary" };
            scroll.pagesStore = tiers.Select((t, i) =>
            {
                var page = Ui("page" + t, scroll.panel.gameObject).GetComponent<RectTransform>();
                // Pages are 1080 apart: Common at x 0, Rare at 1080 and Legendary at 2160.
                // Dragging pagesPanel by -1080 brings Rare to where Common was.
                page.anchoredPosition = new Vector2(1080 * i, 0);
                return page;
            }).ToArray();
            scroll.docs = tiers.Select(t => Ui("doc" + t, null)).ToArray();

            var show = Blanks(script.GetComponent<ShowButtons>());
            show.BuyButton = buy.gameObject;
            show.txtUnlock = Label("txtUnlock", pages.weaponsWindow).gameObject;
            show.txtPrice = Label("txtPrice", pages.weaponsWindow).gameObject;
            show.txtSelect = Label("txtSelect", pages.weaponsWindow).gameObject;
            // Price by tier: Standard 0, common 400, rare 800, legendary 1600.
            int[] prices = { 0, 400, 800, 1600 };
            // The index of SelectMany is the tier. Standard goes in weaponsWindow, and the others
            // go onto page tier - 1 with catalogVersion set to the tier's name. Buttons end up in
            // the same order as weaponSprites.
            show.buttons = WeaponTiers.SelectMany((names, tier) => names.Select(n =>
            {
                GameObject b = Ui(n, tier == 0 ? pages.weaponsWindow : scroll.pagesStore[tier - 1].gameObject, typeof(Image), typeof(Button), typeof(StoreBuy));
                seller(b).price = prices[tier];
                b.GetComponent<StoreBuy>().catalogVersion = tier == 0 ? "Weapons" : tiers[tier - 1];
                // Each button's icon sprite is named after its weapon.
                Ui("icon", b, typeof(Image)).GetComponent<Image>().sprite = new Sprite(n);
                return b.GetComponent<Button>();
            })).ToArray();

            var accessories = Blanks(Obj("accessories", pages.acessoriesWindow, typeof(AccessoryButton)).GetComponent<AccessoryButton>());
            // Random costs 3000, and Water of Life and 3x Crystal cost 50 each.
            accessories.RandomPrice = 3000;
            accessories.WaterOfLifePrice = 50;
            accessories.Crystal3xPrice = 50;
            accessories.confirmPanel = Off(Ui("confirmPanel", pages.acessoriesWindow));
            accessories.priceTXT = Label("confirmPrice", accessories.confirmPanel);
            accessories.animCantBuy = Ui("noMoney", pages.acessoriesWindow, typeof(Animator)).GetComponent<Animator>();
            accessories.randomPriceIcon = Ui("randomPriceIcon", pages.acessoriesWindow);
            accessories.randomIndicator = Ui("randomIndicator", pages.acessoriesWindow);
            Ui("onOff", accessories.randomIndicator, typeof(Image));
            accessories.onOffTXT = Label("onOffText", pages.acessoriesWindow);
            accessories.lifeText = Label("lifeCount", pages.acessoriesWindow);
            accessories.tripleText = Label("tripleCount", pages.acessoriesWindow);
            // Both animations start hidden; their AnimVariables also go into the private pot and
            // triple fields.
            accessories.lifeAnim = Off(Ui("lifeAnim", pages.acessoriesWindow, typeof(Animator), typeof(AnimVariables)));
            accessories.tripleAnim = Off(Ui("tripleAnim", pages.acessoriesWindow, typeof(Animator), typeof(AnimVariables)));
            Set(accessories, "pot", accessories.lifeAnim.GetComponent<AnimVariables>());
            Set(accessories, "triple", accessories.tripleAnim.GetComponent<AnimVariables>());

            var iap = Obj("cashCase", pages.cashWindow, typeof(IAPButtons)).GetComponent<IAPButtons>();
            // Field names are built from the product name, so "ads" sets the fields ads and
            // adsTxt, and "pack" sets pack and packTxt.
            foreach (string product in new[] { "ads", "pack" })
            {
                GameObject b = Ui(product + "Button", iap.gameObject, typeof(Image), typeof(Button));
                Set(iap, product, b.GetComponent<Button>());
                Set(iap, product + "Txt", Label("text", b));
            }
            var purchaser = Obj("purchaser", null, typeof(Purchaser)).GetComponent<Purchaser>();
            purchaser.animCrystal = Ui("crystalAnimStore", null, typeof(Animator)).GetComponent<Animator>();
            // The starter-pack panel starts hidden, and Purchaser holds it through its private
            // panel field.
            GameObject starter = Off(Ui("starterPackPanel", null, typeof(HidePanel)));
            Ui("weaponImage", Ui("frame", starter), typeof(Image));
            Set(purchaser, "panel", starter);

            var video = Ui("videoReward", null, typeof(Animator), typeof(RewardAds)).GetComponent<RewardAds>();
            // A store video gives 20 and plays on the same crystal Animator as Purchaser.
            video.rewardVideoStore = 20;
            video.animCrystalStore = purchaser.animCrystal;
            ChangeButton("backButton", "mainMenu", "store");
        }
    }
}
