// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON): sign-in and the social calls,
// answered on a later frame for a stand-in user. No network; every call is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }

    sealed class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }

    public class AccessToken
    {
        static readonly Dictionary<string, string> issued = new Dictionary<string, string>();

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }

        internal static AccessToken Issue(string userId)
        {
            var token = new AccessToken { TokenString = "stand-in-token-" + (issued.Count + 1) };
            issued[token.TokenString] = userId;
            return token;
        }

        /// <summary>The user a token that was issued and not signed out belongs to, or null.</summary>
        internal static string UserOf(string token) { return token != null && issued.TryGetValue(token, out string id) ? id : null; }

        internal static void Revoke() { issued.Clear(); CurrentAccessToken = null; }
    }

    /// <summary>The Facebook user that the stand-in signs in; a run can set it, and a test's own
    /// call can make the next log-in cancel.</summary>
    public static class StandInUser
    {
        public static string Id, Name;
        public static List<string> FriendsPlaying;
        public static bool CancelNextLogIn;

        internal static void Reset()
        {
            Id = "10001";
            Name = "Ana Lima";
            FriendsPlaying = new List<string> { "Bia", "Caio" };
            CancelNextLogIn = false;
        }

        static StandInUser() { Reset(); }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.Revoke();
            StandInUser.Reset();
        }

        static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            Host.Later(() => callback?.Invoke((T)(IResult)result));
        }

        /// <summary>
        /// onHideUnity is never called in this stub, while the SDK calls it when Unity is hidden or
        /// shown for its dialogs.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            Host.Later(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        /// <summary>
        /// Only writes a log line here, whereas the SDK's ActivateApp sends an app activation event
        /// to Facebook.
        /// </summary>
        public static void ActivateApp() { Debug.Log("FB.ActivateApp"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            bool cancel = StandInUser.CancelNextLogIn;
            StandInUser.CancelNextLogIn = false;
            Host.Later(() =>
            {
                Debug.Log("FB.LogInWithReadPermissions: " + (cancel ? "cancelled by the user" : StandInUser.Name + " signed in"));
                if (!cancel) AccessToken.CurrentAccessToken = AccessToken.Issue(StandInUser.Id);
                callback?.Invoke(cancel ? new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" }
                    : new Result { RawResult = JsonConvert.SerializeObject(new { user_id = StandInUser.Id, access_token = AccessToken.CurrentAccessToken.TokenString }) });
            });
        }

        public static void LogOut()
        {
            Debug.Log("FB.LogOut");
            AccessToken.Revoke();
        }

        /// <summary>
        /// No share dialog appears and every call reports success with a post id, while the SDK
        /// shows a dialog the user can cancel.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB.ShareLink " + contentURL + " \"" + contentTitle + "\"");
            Answer(callback, new Result { RawResult = "{\"postId\":\"1\"}" });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("FB.AppRequest \"" + title + "\": " + message);
            Answer(callback, new Result { RawResult = "{\"request\":\"1\"}" });
        }

        /// <summary>Answers "/me" and "/me/friends" (the friends who play this game) for the
        /// signed-in stand-in user.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("FB.API " + method + " " + query);
            // Only "/me" and "/me/friends" are answered, from StandInUser, and every query gets an
            // error when no one is signed in; the SDK sends any Graph path over the network.
            object answer = !IsLoggedIn ? null
                : query == "/me" ? new { id = StandInUser.Id, name = StandInUser.Name }
                : query == "/me/friends" ? new { data = StandInUser.FriendsPlaying.Select((n, i) => new { id = "2000" + i, name = n }) }
                : (object)null;
            Answer(callback, answer == null
                ? new Result { Error = IsLoggedIn ? "Unknown path " + query : "An active access token must be used to query information about the current user." }
                : new Result { RawResult = JsonConvert.SerializeObject(answer) });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Debug.Log("FB.Mobile.AppInvite " + appLinkUrl);
                Answer(callback, new Result { RawResult = "{\"didComplete\":true}" });
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;; bad
    /// input gives null.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { return Plain(JToken.Parse(json)); }
            catch (JsonReaderException) { return null; }
        }

        static object Plain(JToken token)
        {
            if (token is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
            if (token is JArray a) return a.Select(Plain).ToList();
            return ((JValue)token).Value;
        }
    }
}
