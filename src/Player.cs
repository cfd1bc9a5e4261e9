/*
 * Keeps the player's profile, settings, scores and owned items in memory and syncs them with
 * PlayFab, using Facebook login state to pick the flow. LoadPlayer fetches user data, statistics
 * and inventory as three independent async requests, and their callbacks fill the fields, switch
 * UI panels through loader and push settings out through SetOptions. SavePlayer writes the same
 * keys back. When saveFace is set, it also reconciles the server inventory and currency with the
 * local values. The loadFace and saveFace flags carry intent from LoadFacebook and
 * OverwriteFacebook into those calls, so each flag must be set before the call it guards.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	/// <summary>
	/// highscore, waveHighscore and stageHighScore are what SavePlayer uploads; the saved* fields
	/// only receive the values that LoadPlayer reads back from statistics.
	/// </summary>
	public int coin, highscore, waveHighscore, stageHighScore;
	public int savedScore, savedWaveScore, savedStageScore;
	/// <summary>
	/// lifeAmount and tripleAmount come from the inventory's RemainingUses, and accLife and
	/// accTriple from the matching item instance ids.
	/// </summary>
	public int lifeAmount, tripleAmount;
	public string equippedWeapon;
	public string accLife, accTriple;
	
	public bool music, soundFX, vibrate, leftHand;
	public bool randomWeapon;
	public bool randomWeaponAcquired;
	/// <summary>
	/// waterAcquired and tripleAcquired mirror whether the last inventory load found Extra Life or
	/// Triple Crystals.
	/// </summary>
	public bool rewardLocked,starterPack,noAds,facebook,waterAcquired,tripleAcquired;
	public bool insta, terms, credits;
	/// <summary>
	/// Display names of owned items, always starting with "Standard" after an inventory load.
	/// </summary>
	public List<string> buyedItems = new List<string>();
	
	//limitador
	public List<string> notBuyedItemsCommon = new List<string>();
	/// <summary>
	/// Each tier list is rebuilt in full on every reconcile and then has the owned names removed,
	/// so it holds the unowned items of that tier.
	/// </summary>
	public List<string> notBuyedItemsRare = new List<string>();
	public List<string> notBuyedItemsLegendary = new List<string>();
	//fim limitador
	
	public OptionsInfo opt;
	public AcessoriesInfo acc;
	
	//limitador
	public int year,month,day,hour,minute,second;
	//fim limitador
	
	public SceneLoader loader;
	private RewardAds rewardAds;
	/// <summary>
	/// Set by LoadFacebook and cleared by InventorySuccess; LoadPlayer keeps its own copy taken at
	/// call time.
	/// </summary>
	private bool loadFace;
	/// <summary>
	/// Read by SavePlayer to choose the inventory reconcile, and cleared once that request is
	/// issued.
	/// </summary>
	private bool saveFace;
	[SerializeField]
	private FacebookScript face;
	/// <summary>
	/// The date fields start at a fixed default that the statistics callback in LoadPlayer
	/// replaces; unused assets are unloaded and a collection is forced once at startup.
	/// </summary>
	void Start() {
		year = 2019;
		month = 1;
		day = 1;
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// The bools are stored as the strings from ToString, "True" or "False", which LoadPlayer
	/// parses by comparing with "False". The three requests below are sent without waiting for one
	/// another, so they can finish in any order.
	/// </summary>
	public void SavePlayer() {
		var requestUser = new UpdateUserDataRequest {
				Data = new Dictionary<string, string> {
					{"equippedWeapon", equippedWeapon},
					{"music", music.ToString() },
					{"soundFX", soundFX.ToString() },
					{"vibrate",vibrate.ToString() },
					{"leftHand", leftHand.ToString() },
					{"randomWeapon", randomWeapon.ToString()},
					{"locked", rewardLocked.ToString()},
					{ "starterPack", starterPack.ToString()},
					{ "noAds", noAds.ToString()},
					{"facebook", facebook.ToString()},
				}
		};
			
		PlayFabClientAPI.UpdateUserData(requestUser, result => { Debug.Log("Successfully updated user data"); }, error => {Debug.Log("Got error updating user data");Debug.Log(error.GenerateErrorReport());});
			
		// The "credits" key written here is the one LoadPlayer checks to decide whether saved data
		// exists at all.
		var requestFace = new UpdateUserDataRequest {
				
				Data = new Dictionary<string, string> {
					{"insta", insta.ToString()},
					{"terms", terms.ToString() },
					{"credits", credits.ToString() }
				}
		};
			
		PlayFabClientAPI.UpdateUserData(requestFace, result => { Debug.Log("Successfully updated user data "+insta.ToString()); }, error => {Debug.Log("Got error updating user data");Debug.Log(error.GenerateErrorReport());});

		// The date components are sent as separate integer statistics and rebuilt into
		// RewardInfo.unlockGiftTime on load.
		var requestScore = new UpdatePlayerStatisticsRequest {
				Statistics = new List<StatisticUpdate> {
					new StatisticUpdate {StatisticName = "highscore", Value = highscore},
					new StatisticUpdate {StatisticName = "waveHighscore", Value = waveHighscore},
					new StatisticUpdate {StatisticName = "stageHighscore", Value = stageHighScore },
					//limitador
					new StatisticUpdate {StatisticName = "Year", Value = year},
					new StatisticUpdate {StatisticName = "Month", Value = month},
					new StatisticUpdate {StatisticName = "Day", Value = day},
					new StatisticUpdate {StatisticName = "Hour", Value = hour},
					new StatisticUpdate {StatisticName = "Minute", Value = minute},
					new StatisticUpdate {StatisticName = "Second", Value = second},
					//fim limitador
					}
		};
			
		PlayFabClientAPI.UpdatePlayerStatistics(requestScore, result => { Debug.Log("User statistics updated"); }, error => { Debug.LogError(error.GenerateErrorReport()); });

		// The reconcile branch fetches the server inventory and pushes local coins, weapons and
		// accessories onto it.
		if (saveFace) {
			PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), result => {
					// The server's current "CR" balance goes to resetMoney, and only after that
					// call succeeds is the local coin sent to addMoney. For example, with a server
					// balance of 50 and coin of 120, resetMoney gets 50 and then addMoney gets
					// 120.
					PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "resetMoney", FunctionParameter = new { virtualCurrency = result.VirtualCurrency["CR"] }}, result2 => {
						PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "addMoney", FunctionParameter = new { virtualCurrency = coin }}, result3 => {

						}, error => { Debug.LogError(error.GenerateErrorReport()); });
					}, error => { Debug.LogError(error.GenerateErrorReport()); });
					//limitador
					notBuyedItemsCommon = new List<string>(){"Banana","Batrang","Bone","Curved Dagger","Kunai","Lolipop","Nail","Preda","Propeller","Simple Scythe","Skullrang","Slimerang","Spoon","Stick","Wooden Sword"};
					notBuyedItemsRare =  new List<string>(){"Azulinho","Blessrang","Broomrang","Carrot","Foil","Fork","Gelimar","Grassrang","Halberd","Mace","Stone Sword","Tooth","Toothpick","Joustarang","Canonrang","Lenrang"};
					notBuyedItemsLegendary  =  new List<string>(){"LD_Boat", "LD_Darugon", "LD_Demon", "LD_Dragon", "LD_Firerang", "LD_Flower",  "LD_Thunderang", "LD_Kukri",  "LD_Octrang",  "LD_Scythe", "LD_Standartrang", "LD_Tomahawk",  "LD_Trident", "LD_Unicorn", "LD_Viking", "LD_Wings"  };
					for (int i = 0; i < buyedItems.Count; i++){
						// l runs one past the end on purpose: reaching l == Count means no
						// inventory entry had this display name. With 3 inventory items and no
						// match, the grant happens at l = 3.
						for (int l = 0; l <= result.Inventory.Count; l++){
							if (l < result.Inventory.Count && buyedItems[i] == result.Inventory[l].DisplayName) { break; }
							if (l == result.Inventory.Count) {
								// Each tier is checked on its own; removing the name means a
								// repeated name in buyedItems is granted at most once. "Standard"
								// is in no tier list, so it is never granted.
								if (notBuyedItemsCommon.Contains(buyedItems[i])){
									
									notBuyedItemsCommon.Remove(buyedItems[i]);
									PlayFab.ClientModels.ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest(){FunctionName = "GrantCommonWeapon"};
									request.FunctionParameter = new { buyedItemId = new List<string>{buyedItems[i]} } ;
									//limitador
									PlayFabClientAPI.ExecuteCloudScript(request, result2 => {}, error => { Debug.Log("mama mia");});
									//fim limitador
								}
								if(notBuyedItemsRare.Contains(buyedItems[i])){
									notBuyedItemsRare.Remove(buyedItems[i]);
									
									PlayFab.ClientModels.ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest(){FunctionName = "GrantRareWeapon"};
									request.FunctionParameter = new { buyedItemId = new List<string>{buyedItems[i]} } ;
									//limitador
									PlayFabClientAPI.ExecuteCloudScript( request, result2 => {}, error => { Debug.Log("mama mia");});
									//fim limitador
								}
								if (notBuyedItemsLegendary.Contains(buyedItems[i])){
									notBuyedItemsLegendary.Remove(buyedItems[i]);
									PlayFab.ClientModels.ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest(){FunctionName = "GrantLegendaryWeapon"};
									request.FunctionParameter = new { buyedItemId = new List<string>{buyedItems[i]} } ;
									//limitador
									PlayFabClientAPI.ExecuteCloudScript(request, result2 => {}, error => { Debug.Log("mama mia");});
									//fim limitador
								}
							}
						}
					}
					
					// An existing Extra Life instance is revoked and a new one is granted. The
					// revoke and the grant are issued side by side, not chained.
					if (waterAcquired) {
						bool ver = false;
						string itemId = "";
							for (int l = 0; l < result.Inventory.Count; l++) {
								if (result.Inventory[l].ItemId == "Extra Life") {
									ver = true;
									itemId = result.Inventory[l].ItemInstanceId;
									break;
								} else if (l == result.Inventory.Count - 1) {
									ver = false;
								}
							}

						if (ver){
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "revokeItem", FunctionParameter = new {  itemInstanceId = itemId }}, result2 => {}, error => {});
							//limitador
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "GrantAccessory", FunctionParameter = new { IdSelected = new List<string>{"Extra Life"} }}, result3 => {
									// The grant's FunctionResult is used as the new instance id.
									// UpdateAmount then gets lifeAmount minus one as a string, so
									// 3 becomes "2".
									itemId = result3.FunctionResult.ToString();
									PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "UpdateAmount", FunctionParameter = new { IdAmount = new List<string>{ itemId , (lifeAmount-1).ToString()} }}, result4 => {}, error => { });
								}, error => { });
							//fim limitador
						} else {
							//limitador
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "GrantAccessory", FunctionParameter = new { IdSelected = new List<string>{"Extra Life"} }}, result3 => {
								itemId = result3.FunctionResult.ToString();
								PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "UpdateAmount", FunctionParameter = new { IdAmount = new List<string>{ itemId , (lifeAmount-1).ToString()} }}, result4 => {}, error => { });
							}, error => { });
							//fim limitador
						}
					}

					// Same revoke, grant and amount steps as Extra Life, but for Triple Crystals
					// with tripleAmount.
					if (tripleAcquired){
							bool ver = false;
							string itemId = "";
							for (int l = 0; l < result.Inventory.Count; l++){
								if (result.Inventory[l].ItemId == "Triple Crystals"){
									ver = true;
									itemId = result.Inventory[l].ItemInstanceId;
									break;
								} else if (l == result.Inventory.Count - 1) {
									ver = false;
								}
							}

						if (ver){
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "revokeItem", FunctionParameter = new {  itemInstanceId = itemId }}, result2 => {}, error => {});
							//limitador
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "GrantAccessory", FunctionParameter = new { IdSelected = new List<string>{"Triple Crystals"} }}, result3 => {
									itemId = result3.FunctionResult.ToString();
									PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){	FunctionName = "UpdateAmount", FunctionParameter = new { IdAmount = new List<string>{ itemId , (tripleAmount-1).ToString()} }}, result4 => {}, error => { });
								}, error => { });
							//fim limitador
						}else{
							//limitador
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "GrantAccessory", FunctionParameter = new { IdSelected = new List<string>{"Triple Crystals"} }}, result3 => {
								itemId = result3.FunctionResult.ToString();
								PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "UpdateAmount", FunctionParameter = new { IdAmount = new List<string>{ itemId , (tripleAmount-1).ToString()} }}, result4 => {}, error => { });
							}, error => { });
							//fim limitador
						}
						
					}
					// Random Weapons has no amount, so it is granted only when the inventory lacks
					// it and is never revoked.
					if (randomWeaponAcquired){
						bool ver = false;
						for (int l = 0; l < result.Inventory.Count; l++){
							if (result.Inventory[l].ItemId == "Random Weapons"){
								ver = true;
								break;
							} else if (l == result.Inventory.Count - 1){
								ver = false;
							}
						}
						if (!ver){
							//limitador
							PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest(){FunctionName = "GrantAccessory", FunctionParameter = new { IdSelected = new List<string>{"Random Weapons"} }}, result3 => {}, error => { });
							//fim limitador
						}
					}
				}, error => { Debug.Log("Mama Mia");});
		// The flag is cleared as soon as the request is issued, before its callback runs.
		saveFace = false; }
		
	}

	/// <summary>
	/// f chooses the Facebook-linked id over the plain PlayFab id. loadFaceRequested is captured
	/// here because InventorySuccess clears loadFace, and the callbacks below may run after it.
	/// </summary>
	public void LoadPlayer(bool f) {
			bool loadFaceRequested = loadFace;
			var request = new GetUserDataRequest() {PlayFabId = f ? FacebookAndPlayFabInfo.faceId: FacebookAndPlayFabInfo.userPlayFabId,Keys = null };
			PlayFabClientAPI.GetUserData(request, result => {
			// A missing "credits" key marks an account with no saved data. Defaults are written;
			// with f set, the current local values are saved as well, and the two writes are not
			// ordered.
			if (result.Data == null || !result.Data.ContainsKey("credits")) {
				SetUserData();
				if (!f){equippedWeapon = "Standard";} else {SavePlayer();}
			} else {
				// Once "credits" exists, every key below is read by indexer and so is expected to
				// exist too.
				if (!f) {
					equippedWeapon = result.Data["equippedWeapon"].Value;
					// Any stored value other than exactly "False" becomes true.
					music = result.Data["music"].Value == "False" ? false : true;
					soundFX = result.Data["soundFX"].Value == "False" ? false : true;
					vibrate = result.Data["vibrate"].Value == "False" ? false : true;
					leftHand = result.Data["leftHand"].Value == "False" ? false : true;
					randomWeapon = result.Data["randomWeapon"].Value == "False" ? false : true;
					rewardLocked = result.Data["locked"].Value == "False" ? false : true;
					starterPack = result.Data["starterPack"].Value == "False" ? false : true;
					noAds = result.Data["noAds"].Value == "False" ? false : true;
					facebook = result.Data["facebook"].Value == "False" ? false : true;
					insta = result.Data["insta"].Value == "False" ? false : true;
					terms = result.Data["terms"].Value == "False" ? false : true;
					credits = result.Data["credits"].Value == "False" ? false : true;
					RewardInfo.locked = rewardLocked;
				} else {
					// In the highscore or option scenes, a Facebook load without a LoadFacebook
					// request only opens panel 2 and leaves local values untouched. With the
					// request, the values are loaded and terms is forced on.
					if (SceneManager.GetSceneByName("highscore").isLoaded || SceneManager.GetSceneByName("option").isLoaded){
						if (!loadFaceRequested) {
								loader.ActivatePanel(2);
						} else if (loadFaceRequested) {
							equippedWeapon = result.Data["equippedWeapon"].Value;
							music = result.Data["music"].Value == "False" ? false : true;
							soundFX = result.Data["soundFX"].Value == "False" ? false : true;
							vibrate = result.Data["vibrate"].Value == "False" ? false : true;
							leftHand = result.Data["leftHand"].Value == "False" ? false : true;
							randomWeapon = result.Data["randomWeapon"].Value == "False" ? false : true;
							rewardLocked = result.Data["locked"].Value == "False" ? false : true;
							starterPack = result.Data["starterPack"].Value == "False" ? false : true;
							noAds = result.Data["noAds"].Value == "False" ? false : true;
							facebook = result.Data["facebook"].Value == "False" ? false : true;
							insta = result.Data["insta"].Value == "False" ? false : true;
							terms = true;
							credits = result.Data["credits"].Value == "False" ? false : true;
							RewardInfo.locked = rewardLocked;
						}
					}else {
					//primeiro login com facebook logado
						equippedWeapon = result.Data["equippedWeapon"].Value;
						music = result.Data["music"].Value == "False" ? false : true;
						soundFX = result.Data["soundFX"].Value == "False" ? false : true;
						vibrate = result.Data["vibrate"].Value == "False" ? false : true;
						leftHand = result.Data["leftHand"].Value == "False" ? false : true;
						randomWeapon = result.Data["randomWeapon"].Value == "False" ? false : true;
						rewardLocked = result.Data["locked"].Value == "False" ? false : true;
						starterPack = result.Data["starterPack"].Value == "False" ? false : true;
						noAds = result.Data["noAds"].Value == "False" ? false : true;
						facebook = result.Data["facebook"].Value == "False" ? false : true;
						insta = result.Data["insta"].Value == "False" ? false : true;
						terms = true;
						credits = result.Data["credits"].Value == "False" ? false : true;
						RewardInfo.locked = rewardLocked;
						// The loaded values, now with terms set, are written back straight away.
						SavePlayer();
					}
				}
			}
			// With terms accepted outside the highscore and option scenes, a Facebook login runs
			// loader.Wait and otherwise panel 1 opens. Without terms, panel 0 opens, and a
			// logged-in Facebook user has terms accepted and saved at once.
			if (terms){
				if (!SceneManager.GetSceneByName("highscore").isLoaded && !SceneManager.GetSceneByName("option").isLoaded){
					if (FB.IsLoggedIn){
						StartCoroutine (loader.Wait());
					} else { loader.ActivatePanel(1); }					
				}
			} else {
				loader.ActivatePanel(0);
				if (FB.IsLoggedIn) {
					terms = true;
					SavePlayer();
				}
			}
			// Runs after every successful data load, whichever branch was taken.
			SetOptions();
			}, error => {	Debug.Log("Got error retrieving user data:");Debug.Log(error.GenerateErrorReport());});
			//limitador
			PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest(), result => {
				// Uses the same scene and loadFace guard as the inventory request below.
				if (!f || (!SceneManager.GetSceneByName("highscore").isLoaded && !SceneManager.GetSceneByName("option").isLoaded) || loadFaceRequested){
					if (result.Statistics.Count > 0) {
						for (int i = 0; i < result.Statistics.Count; i++) {
							switch (result.Statistics[i].StatisticName) {
								case "highscore": savedScore = result.Statistics[i].Value; break;
								case "stageHighscore": savedStageScore = result.Statistics[i].Value; break;
								case "waveHighscore": savedWaveScore = result.Statistics[i].Value; break;
							case "Year":year = result.Statistics[i].Value;break;
							case "Month":month =  result.Statistics[i].Value;break;
							case "Day":day = result.Statistics[i].Value;break;
							case "Hour":hour = result.Statistics[i].Value;break;
							case "Minute":minute = result.Statistics[i].Value;break;
							case "Second":second = result.Statistics[i].Value;break;
							}
						}
					// Date fields with no matching statistic keep their current values, the Start
					// defaults or earlier loads. The DateTime constructor throws on out-of-range
					// parts such as month 0.
					RewardInfo.unlockGiftTime = new System.DateTime(year,month,day,hour,minute,second);
					}
				}
				}, error => { Debug.Log(error.GenerateErrorReport()); });

			//Fim limitador
		if (!f || (!SceneManager.GetSceneByName("highscore").isLoaded && !SceneManager.GetSceneByName("option").isLoaded) || loadFace) {
			// The inventory is loaded under the same guard, and InventorySuccess then clears
			// loadFace.
			PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), InventorySuccess, InventoryFailure);
		}
	}
	
	/// <summary>
	/// saveFace must be set before SavePlayer, since that is where it is read.
	/// </summary>
	public  void OverwriteFacebook() { saveFace = true; SavePlayer();}

	/// <summary>
	/// loadFace must be set before LoadPlayer, which captures it on entry.
	/// </summary>
	public void LoadFacebook() { loadFace = true; LoadPlayer(true); }

	/// <summary>
	/// Pushes the audio and vibration settings to the options UI and refreshes the accessories
	/// display.
	/// </summary>
	public void SetOptions() { opt.SetValues(music, soundFX, vibrate); acc.SetValues(); }
	
	/// <summary>
	/// Writes the defaults under the same key split as SavePlayer: every bool is "False", the
	/// scores are 0 and the date goes back to the same fixed default that Start uses.
	/// </summary>
	void SetUserData() {
        var requestUser = new UpdateUserDataRequest {
            
            Data = new Dictionary<string, string> {
                { "equippedWeapon", "Standard" },
                { "music", "False" },
                { "soundFX", "False" },
                {"vibrate", "False" },
                {"leftHand", "False" },
				{ "randomWeapon", "False"},
				{"locked", "False"},
				{ "starterPack", "False"},
				{ "noAds", "False"},
				{ "facebook", "False" },
            }
        };
		
		PlayFabClientAPI.UpdateUserData(requestUser, result => { Debug.Log("Successfully updated user data");} , error => {Debug.Log("Got error setting user data");Debug.Log(error.GenerateErrorReport());});
		
		var requestFace = new UpdateUserDataRequest {
			
			Data = new Dictionary<string, string> {
				{"insta", "False"},
				{ "terms", "False" },
				{ "credits", "False"}
			}
		};
		
		PlayFabClientAPI.UpdateUserData(requestFace, result => { Debug.Log("Successfully updated user data"); }, error => {Debug.Log("Got error setting user data");Debug.Log(error.GenerateErrorReport());});
		
		var requestScore = new UpdatePlayerStatisticsRequest {
			
			Statistics = new List<StatisticUpdate> {
		       new StatisticUpdate {StatisticName = "highscore", Value = 0},
		       new StatisticUpdate {StatisticName = "waveHighscore", Value = 0},
		       new StatisticUpdate {StatisticName = "stageHighscore", Value = 0},
		       //limitador
		       new StatisticUpdate {StatisticName = "Year", Value = 2019},
		       new StatisticUpdate {StatisticName = "Month", Value = 1},
		       new StatisticUpdate {StatisticName = "Day", Value = 1},
		       new StatisticUpdate {StatisticName = "Hour", Value = 0},
		       new StatisticUpdate {StatisticName = "Minute", Value = 0},
		       new StatisticUpdate {StatisticName = "Second", Value = 0},
		       //fim limitador
		    }
		};
		
		PlayFabClientAPI.UpdatePlayerStatistics(requestScore, result => { Debug.Log("User statistics updated"); }, error => { Debug.LogError(error.GenerateErrorReport()); });
    }

    /// <summary>
    /// Rebuilds every owned-item and accessory field from the server inventory, replacing the local
    /// state rather than merging with it.
    /// </summary>
    void InventorySuccess(GetUserInventoryResult result) {
	loadFace = false;
	coin = result.VirtualCurrency["CR"];
	buyedItems.Clear();
	// "Standard" is counted as owned whatever the inventory holds.
	buyedItems.Add("Standard");
	//limitador
	notBuyedItemsCommon = new List<string>(){"Banana","Batrang","Bone","Curved Dagger","Kunai","Lolipop","Nail","Preda","Propeller","Simple Scythe","Skullrang","Slimerang","Spoon","Stick","Wooden Sword"};
	notBuyedItemsRare =  new List<string>(){"Azulinho","Blessrang","Broomrang","Carrot","Foil","Fork","Gelimar","Grassrang","Halberd","Mace","Stone Sword","Tooth","Toothpick","Joustarang","Canonrang","Lenrang"};
	notBuyedItemsLegendary  =  new List<string>(){"LD_Boat", "LD_Darugon", "LD_Demon", "LD_Dragon", "LD_Firerang", "LD_Flower",  "LD_Thunderang", "LD_Kukri",  "LD_Octrang",  "LD_Scythe", "LD_Standartrang", "LD_Tomahawk",  "LD_Trident", "LD_Unicorn", "LD_Viking", "LD_Wings"  };
	//fim limitador
	List<string> ver = new List<string>();
 
    for (int i = 0; i < result.Inventory.Count; i++) {
		// Null display names are skipped and duplicate names are added only once.
		if(!buyedItems.Contains(result.Inventory[i].DisplayName) && result.Inventory[i].DisplayName!=null) {buyedItems.Add(result.Inventory[i].DisplayName); }
		// SetOptions runs once for each Random Weapons entry found.
		if (result.Inventory[i].ItemId == "Random Weapons") { randomWeaponAcquired = true; //limitador
		ver.Add("Random Weapons"); SetOptions();}
		if (result.Inventory[i].ItemId == "Extra Life") {
			// RemainingUses is cast directly, so it must be set on these items.
			lifeAmount = (int)result.Inventory[i].RemainingUses;
			accLife = result.Inventory[i].ItemInstanceId;
			waterAcquired = true;
			ver.Add("Extra Life");
			// acc is checked first, so this works when no accessories component is assigned.
			if(acc) {
				acc.lifeId=accLife;
			}
		}
		if (result.Inventory[i].ItemId == "Triple Crystals") {
			tripleAmount = (int)result.Inventory[i].RemainingUses;
			accTriple = result.Inventory[i].ItemInstanceId;
			tripleAcquired = true;
			ver.Add("Triple Crystals");
			if(acc) {
				acc.tripleId=accTriple;
			}
		}
	}
	// ver records which accessories were seen, so any one that is absent resets its flag and
	// amount, for example lifeAmount back to 0.
	if (!ver.Contains("Random Weapons")){randomWeaponAcquired = false;}
	if (!ver.Contains("Extra Life")){waterAcquired = false; lifeAmount=0;}
	if (!ver.Contains("Triple Crystals")){tripleAcquired = false; tripleAmount = 0;}
	// Owned names are removed from their tier; else-if takes at most one tier per name.
	for (int i=0;i<buyedItems.Count;i++){ //concatenacao do limitador (esta dentro dos ifs)
		if (notBuyedItemsCommon.Contains(buyedItems[i])) {
			notBuyedItemsCommon.Remove(buyedItems[i]);
		} else if (notBuyedItemsRare.Contains(buyedItems[i])) {
			notBuyedItemsRare.Remove(buyedItems[i]);
		} else if (notBuyedItemsLegendary.Contains(buyedItems[i])) {
			notBuyedItemsLegendary.Remove(buyedItems[i]);
		}
	}
 }

    /// <summary>
    /// On failure only logs the error, leaving coin, buyedItems and the accessory fields as they
    /// were.
    /// </summary>
    void InventoryFailure(PlayFabError error) {
        Debug.Log("Failed to get inventory");
        Debug.Log(error.GenerateErrorReport());
    }
}
