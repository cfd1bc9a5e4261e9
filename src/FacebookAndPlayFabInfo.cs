/*
 * Static login and leaderboard flags shared across scripts; others read isLoggedOnPlayFab to
 * choose which score statistics to send and which buttons to show.
 */
using UnityEngine;

static public class FacebookAndPlayFabInfo {

	static public string userPlayFabId = "";
	static public string userFacebookId = "";
	static public string userName = "";
    static public bool isLoggedOnPlayFab = false;
    static public bool leaderboardLoaded;
    static public bool leaderboardIsLoading;
    static public bool logged;
    static public bool gotServerTime;
    static public string faceId = "";

}
