// Stand-in for the Facebook SDK: sign-in is a local user whose first name comes from the
// FACEBOOK_FIRST_NAME setting (default "Player"); FACEBOOK_LOGIN=fail makes the login fail. The
// graph query for the first name answers that name; a share is logged and calls back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    sealed class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        static string FirstName { get { return Environment.GetEnvironmentVariable("FACEBOOK_FIRST_NAME") ?? "Player"; } }

        internal static void Reset() { IsLoggedIn = false; }

        public static void Init(InitDelegate onInitComplete) { onInitComplete(); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Debug.Log("facebook: login (" + string.Join(",", permissions) + ")");
            if (Environment.GetEnvironmentVariable("FACEBOOK_LOGIN") == "fail")
            {
                callback(new Result { Error = "login failed" });
                return;
            }
            IsLoggedIn = true;
            callback(new Result());
        }

        public static void LogOut() { IsLoggedIn = false; }

        /// <summary>Answers the fields asked for in "?fields=" that the local user has (first_name).</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (!IsLoggedIn) { callback(new Result { Error = "not logged in" }); return; }
            var r = new Result();
            string fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7) : string.Empty;
            if (fields.Split(',').Contains("first_name")) r.ResultDictionary["first_name"] = FirstName;
            callback(r);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("facebook: share " + contentURL + " \"" + contentTitle + "\": " + contentDescription);
            callback(new Result());
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>The SDK's JSON helper; the game only imports its namespace.</summary>
    static class Json { }
}
