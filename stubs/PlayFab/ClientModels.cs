// Stand-in for the PlayFab client SDK (PlayFab.ClientModels): the requests and results the scripts use.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public string CustomId; public bool? CreateAccount; }
    public class LoginWithFacebookRequest { public string TitleId; public string AccessToken; public bool? CreateAccount; }
    /// <summary>
    /// The SDK's LoginResult also carries a session ticket and other fields; this stub gives only
    /// PlayFabId.
    /// </summary>
    public class LoginResult { public string PlayFabId; }

    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }
    public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UserDataRecord { public string Value; }

    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class StatisticValue { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class GetPlayerStatisticsRequest { }
    public class GetPlayerStatisticsResult { public List<StatisticValue> Statistics; }

    /// <summary>
    /// The SDK's ItemInstance has many more fields, such as catalog version and item class; this
    /// stub keeps four.
    /// </summary>
    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
        public string DisplayName;
        public int? RemainingUses;

        internal ItemInstance Copy() { return (ItemInstance)MemberwiseClone(); }
    }

    public class GetUserInventoryRequest { }
    public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }

    public class AddUserVirtualCurrencyRequest { public int Amount; public string VirtualCurrency; }
    public class ModifyUserVirtualCurrencyResult { }

    public class PurchaseItemRequest { public string CatalogVersion; public string ItemId; public int Price; public string VirtualCurrency; }
    public class PurchaseItemResult { public List<ItemInstance> Items; }
    public class ConsumeItemRequest { public int ConsumeCount; public string ItemInstanceId; }
    public class ConsumeItemResult { public int RemainingUses; }

    public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; }
    public class ExecuteCloudScriptResult { public object FunctionResult; }

    public class GetTimeRequest { }
    public class GetTimeResult { public DateTime Time; }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { }
}
