// Stand-in for the PlayFab game backend and its client SDK (PlayFab): one in-memory account per
// player id, with user data, statistics, an inventory, the virtual currency "CR" and the title's
// cloud functions in their plainest form. Every answer comes on a later frame, as the real client's do.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId = "STANDIN";
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails = new Dictionary<string, List<string>>();

        public string GenerateErrorReport() { return ApiEndpoint + ": " + ErrorMessage; }
    }

    public static class PlayFabClientAPI
    {
        sealed class Account
        {
            internal string id;
            internal int crystals;
            internal string displayName;
            internal readonly Dictionary<string, string> data = new Dictionary<string, string>();
            internal readonly Dictionary<string, int> statistics = new Dictionary<string, int>();
            internal readonly List<ItemInstance> items = new List<ItemInstance>();
        }

        sealed class Refusal : Exception
        {
            internal Refusal(string message) : base(message) { }
        }

        /// <summary>The catalog price of the consumables that "buyConsumable" sells.</summary>
        static readonly Dictionary<string, int> consumablePrices = new Dictionary<string, int> { { "Extra Life", 50 }, { "Triple Crystals", 50 } };
        static readonly Dictionary<string, Account> byLogin = new Dictionary<string, Account>();
        static Account session;
        static int lastId;

        internal static void Reset()
        {
            byLogin.Clear();
            session = null;
            lastId = 0;
        }

        static void Answer<T>(string api, Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            Host.Later(() =>
            {
                T result;
                try { result = work(); }
                catch (Refusal r)
                {
                    errorCallback?.Invoke(new PlayFabError { ApiEndpoint = "/Client/" + api, ErrorMessage = r.Message });
                    return;
                }
                resultCallback?.Invoke(result);
            });
        }

        static Account Me { get { return session ?? throw new Refusal("Must be logged in to call this method"); } }

        static string NewId() { return (++lastId).ToString("X16"); }

        static LoginResult Login(string key, bool? create)
        {
            if (!byLogin.ContainsKey(key) && create != true) throw new Refusal("User not found");
            if (!byLogin.ContainsKey(key)) byLogin[key] = new Account { id = NewId() };
            session = byLogin[key];
            return new LoginResult { PlayFabId = session.id };
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("LoginWithCustomID", () => Login("custom:" + request.CustomId, request.CreateAccount), resultCallback, errorCallback);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("LoginWithFacebook", () => Login("facebook:" + (Facebook.Unity.AccessToken.UserOf(request.AccessToken)
                ?? throw new Refusal("Invalid Facebook access token")), request.CreateAccount), resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdateUserData", () =>
            {
                foreach (var pair in request.Data) Me.data[pair.Key] = pair.Value;
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The data of the player with PlayFabId, or of the signed-in player.</summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetUserData", () =>
            {
                // Another player's data comes back here with every key. On PlayFab, a request for
                // another player returns only the keys marked Public, and each record also carries
                // its permission and last update time.
                Account who = string.IsNullOrEmpty(request.PlayFabId) ? Me
                    : byLogin.Values.FirstOrDefault(a => a.id == request.PlayFabId) ?? throw new Refusal("Player not found");
                return new GetUserDataResult
                {
                    Data = who.data.Where(p => request.Keys == null || request.Keys.Contains(p.Key))
                        .ToDictionary(p => p.Key, p => new UserDataRecord { Value = p.Value })
                };
            }, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdatePlayerStatistics", () =>
            {
                // Each value here replaces the stored one, and the update is always allowed. On
                // PlayFab, the statistic's aggregation method (last, minimum, maximum or sum)
                // decides the stored value, and a client may post statistics only if the title
                // allows it.
                foreach (StatisticUpdate s in request.Statistics) Me.statistics[s.StatisticName] = s.Value;
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetPlayerStatistics", () => new GetPlayerStatisticsResult
            {
                Statistics = Me.statistics.Select(p => new StatisticValue { StatisticName = p.Key, Value = p.Value }).ToList()
            }, resultCallback, errorCallback);
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetUserInventory", () => new GetUserInventoryResult
            {
                Inventory = Me.items.Select(i => i.Copy()).ToList(),
                VirtualCurrency = new Dictionary<string, int> { { "CR", Me.crystals } }
            }, resultCallback, errorCallback);
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("AddUserVirtualCurrency", () =>
            {
                Charge(request.VirtualCurrency, -request.Amount);
                return new ModifyUserVirtualCurrencyResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>Refused when the balance is below the price. Weapons carry their name as display
        /// name; accessories have none.</summary>
        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("PurchaseItem", () =>
            {
                if (string.IsNullOrEmpty(request.ItemId)) throw new Refusal("No item to purchase");
                // The price is taken from the request and never checked against a catalog. PlayFab
                // refuses a purchase whose price differs from the catalog's.
                Charge(request.VirtualCurrency, request.Price);
                return new PurchaseItemResult
                {
                    Items = new List<ItemInstance> { Grant(request.ItemId, request.CatalogVersion != "Accessories").Copy() }
                };
            }, resultCallback, errorCallback);
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("ConsumeItem", () =>
            {
                ItemInstance item = Item(request.ItemInstanceId);
                if (item.RemainingUses < request.ConsumeCount) throw new Refusal("Not enough uses left");
                item.RemainingUses -= request.ConsumeCount;
                if (item.RemainingUses == 0) Me.items.Remove(item);
                return new ConsumeItemResult { RemainingUses = item.RemainingUses.Value };
            }, resultCallback, errorCallback);
        }

        /// <summary>This machine's UTC clock.</summary>
        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("GetTime", () => new GetTimeResult { Time = DateTime.UtcNow }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Answer("UpdateUserTitleDisplayName", () =>
            {
                Me.displayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>The title's cloud functions that the scripts name; any other name is an error.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Every failure inside a cloud function goes to errorCallback here. On PlayFab, an
            // error raised by the function comes back through resultCallback, in the result's
            // Error field.
            Answer("ExecuteCloudScript", () =>
            {
                JObject p = request.FunctionParameter == null ? new JObject() : JObject.FromObject(request.FunctionParameter);
                object result = null;
                switch (request.FunctionName)
                {
                    case "buyConsumable":
                        ItemInstance item = Item((string)p["itemInstanceId"]);
                        Charge("CR", consumablePrices.TryGetValue(item.ItemId, out int price) ? price : throw new Refusal(item.ItemId + " is not sold again"));
                        item.RemainingUses++;
                        break;
                    case "GrantCommonWeapon":
                    case "GrantRareWeapon":
                    case "GrantLegendaryWeapon":
                        foreach (JToken name in p["buyedItemId"] ?? p["weapon"]) Grant((string)name, true);
                        break;
                    case "GrantAccessory":
                        result = Grant((string)p["IdSelected"][0], false).ItemInstanceId;
                        break;
                    case "revokeItem":
                        Me.items.Remove(Item((string)p["itemInstanceId"]));
                        break;
                    case "UpdateAmount":
                        Item((string)p["IdAmount"][0]).RemainingUses += int.Parse((string)p["IdAmount"][1]);
                        break;
                    case "resetMoney":
                        Charge("CR", (int)p["virtualCurrency"]);
                        break;
                    case "addMoney":
                        Charge("CR", -(int)p["virtualCurrency"]);
                        break;
                    default:
                        throw new Refusal("No cloud function named " + request.FunctionName);
                }
                return new ExecuteCloudScriptResult { FunctionResult = result };
            }, resultCallback, errorCallback);
        }

        static void Charge(string currency, int amount)
        {
            if (currency != "CR") throw new Refusal("Unknown virtual currency " + currency);
            if (amount > 0 && Me.crystals < amount) throw new Refusal("Insufficient funds");
            Me.crystals -= amount;
        }

        static ItemInstance Grant(string itemId, bool weapon)
        {
            // Every granted item starts with one use here, whatever the catalog says. PlayFab
            // leaves RemainingUses null for items that are not consumable.
            var item = new ItemInstance { ItemId = itemId, ItemInstanceId = NewId(), DisplayName = weapon ? itemId : null, RemainingUses = 1 };
            Me.items.Add(item);
            return item;
        }

        static ItemInstance Item(string instanceId)
        {
            return Me.items.FirstOrDefault(i => i.ItemInstanceId == instanceId) ?? throw new Refusal("Item not found: " + instanceId);
        }
    }
}
