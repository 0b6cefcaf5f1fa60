// Stand-in for the Facebook SDK (Facebook.Unity). The profile that a login gets comes from the
// setting FB_PROFILE, a JSON object: {"id","first_name","last_name","email","friends":[{"name","id"}]}.
// A field that it lacks is left out of the answer, as when a player declines it. Without it a login
// is cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    class Result : IAppLinkResult, ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; } = "{}";
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string Url { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;
        public string UserId, TokenString;
        public IEnumerable<string> Permissions;
    }

    public static class FB
    {
        public static bool IsInitialized;
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static class Mobile
        {
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                // Always answers with an empty result and no Url, so no deferred app link ever
                // arrives.
                callback(new Result());
            }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>
        /// Does nothing here, whereas the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        static JsonElement? Profile()
        {
            string text = Environment.GetEnvironmentVariable("FB_PROFILE");
            return string.IsNullOrEmpty(text) ? null : JsonDocument.Parse(text).RootElement;
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var profile = Profile();
            if (profile == null)
            {
                callback(new Result { Error = null, RawResult = "{\"cancelled\":true}" });
                return;
            }
            string id = profile.Value.GetProperty("id").GetString();
            AccessToken.CurrentAccessToken = new AccessToken { UserId = id, TokenString = "fb-token-" + id, Permissions = permissions.ToList() };
            callback(new Result { RawResult = "{\"user_id\":\"" + id + "\"}" });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var profile = Profile();
            if (!IsLoggedIn || profile == null)
            {
                callback(new Result { Error = "not logged in" });
                return;
            }
            var p = profile.Value;
            if (query.StartsWith("/me/friends"))
            {
                var data = p.TryGetProperty("friends", out var f) ? f.GetRawText() : "[]";
                callback(new Result { RawResult = "{\"data\":" + data + "}" });
                return;
            }
            var dict = new Dictionary<string, object>();
            foreach (var field in new[] { "id", "first_name", "last_name", "email" })
            {
                if (p.TryGetProperty(field, out var v))
                {
                    dict[field] = v.GetString();
                }
            }
            callback(new Result { ResultDictionary = dict, RawResult = JsonSerializer.Serialize(dict) });
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            // No dialog is shown, and the recipients, filters and other arguments are ignored;
            // every request reports as sent.
            callback(new Result { RawResult = "{\"request\":\"sent\",\"message\":" + JsonSerializer.Serialize(message) + "}" });
        }
    }
}
