// Each test starts the game afresh from the example's first scene and drives it with the example's
// commands; the backend is the PlayFab stand-in, asked directly where a test checks what was saved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest() { Fresh(); }

    /// <summary>No script may have thrown during a test.</summary>
    public void Dispose()
    {
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("EXCEPTION") || line.StartsWith("ERROR"));
    }

    /// <summary>The game's statics as the process started with them.</summary>
    static readonly List<(FieldInfo, object)> initialStatics = typeof(Player).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    /// <summary>A new process, as far as the game can tell: its statics, the engine and the stand-ins.</summary>
    protected static void Fresh()
    {
        foreach ((FieldInfo field, object value) in initialStatics) field.SetValue(null, value);
        Host.Reset();
        Host.Output = null;
        Commands.Print = Host.Log.Add;
        Scenes.Register();
    }

    /// <summary>Loads the first scene, as Game.Start does once the host is ready.</summary>
    protected static void Launch() { Host.LoadScene("loading"); }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static T Get<T>(string name) { return Host.Newest(name).GetComponent<T>(); }
    protected static Player Player { get { return Get<Player>("scriptSave"); } }
    protected static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }
    protected static bool Loaded(string scene) { return UnityEngine.SceneManagement.SceneManager.GetSceneByName(scene).isLoaded; }

    /// <summary>Asks the backend directly and waits one frame for its answer.</summary>
    protected static T Ask<T>(Action<Action<T>, Action<PlayFabError>> call)
    {
        T answer = default(T);
        call(r => answer = r, e => throw new Exception(e.ErrorMessage));
        Host.Frame();
        return answer;
    }

    protected static Dictionary<string, string> SavedData()
    {
        return Ask<GetUserDataResult>((ok, fail) => PlayFabClientAPI.GetUserData(new GetUserDataRequest(), ok, fail)).Data.ToDictionary(p => p.Key, p => p.Value.Value);
    }

    protected static int SavedCrystals()
    {
        return Ask<GetUserInventoryResult>((ok, fail) => PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), ok, fail)).VirtualCurrency["CR"];
    }

    protected static List<ItemInstance> SavedItems()
    {
        return Ask<GetUserInventoryResult>((ok, fail) => PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), ok, fail)).Inventory;
    }

    protected static int SavedUses(string itemId)
    {
        return SavedItems().Where(i => i.ItemId == itemId).Sum(i => i.RemainingUses ?? 0);
    }

    protected static int SavedStatistic(string name)
    {
        return Ask<GetPlayerStatisticsResult>((ok, fail) => PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest(), ok, fail)).Statistics.Single(s => s.StatisticName == name).Value;
    }

    /// <summary>A returning player on this device, then the launch: saved data (terms accepted unless
    /// said, the other flags False unless given), crystals, statistics and inventory items.</summary>
    protected static void Returning(bool terms = true, int crystals = 0, string[] weapons = null, int lives = 0, int triples = 0,
        Dictionary<string, int> statistics = null, Dictionary<string, string> flags = null, bool randomWeapons = false)
    {
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true }, null, null);
        Save(terms, flags);
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
        {
            Statistics = (statistics ?? new Dictionary<string, int>()).Select(s => new StatisticUpdate { StatisticName = s.Key, Value = s.Value }).ToList()
        }, null, null);
        var items = (weapons ?? new string[0]).Select(w => ("Weapons", w)).ToList();
        if (lives > 0) items.Add(("Accessories", "Extra Life"));
        if (triples > 0) items.Add(("Accessories", "Triple Crystals"));
        if (randomWeapons) items.Add(("Accessories", "Random Weapons"));
        string[] more = Enumerable.Repeat("Extra Life", Math.Max(lives - 1, 0)).Concat(Enumerable.Repeat("Triple Crystals", Math.Max(triples - 1, 0))).ToArray();
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = crystals + items.Count + 50 * more.Length, VirtualCurrency = "CR" }, null, null);
        foreach ((string catalog, string id) in items)
            PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest { CatalogVersion = catalog, ItemId = id, Price = 1, VirtualCurrency = "CR" }, null, null);
        Host.Frame();
        List<ItemInstance> inventory = SavedItems();
        foreach (string id in more)
            PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest { FunctionName = "buyConsumable", FunctionParameter = new { itemInstanceId = inventory.First(i => i.ItemId == id).ItemInstanceId } }, null, null);
        Host.Frame();
        Launch();
    }

    static void Save(bool terms, Dictionary<string, string> flags)
    {
        var data = new Dictionary<string, string> { { "equippedWeapon", "Standard" }, { "insta", "False" }, { "terms", terms.ToString() }, { "credits", "False" } };
        foreach (string key in new[] { "music", "soundFX", "vibrate", "leftHand", "randomWeapon", "locked", "starterPack", "noAds", "facebook" }) data[key] = "False";
        foreach (var flag in flags ?? new Dictionary<string, string>()) data[flag.Key] = flag.Value;
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, null, null);
    }

    /// <summary>The Facebook stand-in user's game account, with saved data, crystals and a gift unlock
    /// year of 2030; then the
    /// user signs out of Facebook, as on a new device.</summary>
    protected static void FacebookAccount(string equipped, int crystals)
    {
        FB.LogInWithReadPermissions(null, null);
        Host.Frame();
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest { AccessToken = AccessToken.CurrentAccessToken.TokenString, CreateAccount = true }, null, null);
        Save(true, new Dictionary<string, string> { { "equippedWeapon", equipped } });
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { Amount = crystals, VirtualCurrency = "CR" }, null, null);
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "Year", Value = 2030 } } }, null, null);
        Host.Frame();
        FB.LogOut();
    }

    /// <summary>A new player signs in as a guest, accepts the terms and plays as guest: the menu opens.</summary>
    protected static void ToMenu()
    {
        if (!Loaded("loading")) Launch();
        Run("frames 10", "send terms CheckButton", "send terms AcceptButton", "frames 2", "send terms PlayAsGuest", "frames 30");
    }

    /// <summary>From the menu, the play button: the game scene, its accessories panel closed unless said.</summary>
    protected static void ToGame(bool close = true)
    {
        ToMenu();
        Run("send playButton ButtonPlay", "send playButton OnClickButtonChangeScene", "frames 3");
        if (close) Run("send accessoriesPanel CloseClick");
    }

    /// <summary>Flights, in frames, that stick boomerangs far enough apart on the motionless slime.</summary>
    protected static readonly int[] Flights = { 1, 4, 8, 12, 16, 20, 24, 28 };

    /// <summary>Throws the boomerang and lets it fly that many frames before it meets the collider.</summary>
    protected static void Hit(int flight, string collider = "Collider")
    {
        Run("tap", "frames " + flight, "collide Weapon " + collider, "frames 1");
    }

    /// <summary>Every boomerang hits the slime at its own spot, then the death animation's events.</summary>
    protected static void WinStage(string collider = "Collider")
    {
        var controller = Get<GameController>("GameController");
        for (int i = 0; !controller.death; i++) Hit(Flights[i], collider);
        Run("send Body StartAnim", "send Body ThrowObjects", "send Body EndAnimation", "frames 2");
    }
}
