// Stand-in for the Facebook sign-in library: a local login with no network. The first name comes
// from the environment variable FB_FIRST_NAME ("Player" when unset) and the picture is a blank
// 256 by 256 texture; app requests are only recorded.
using System;
using System.Collections.Generic;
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
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
        public static readonly List<string> AppRequests = new List<string>();

        static string FirstName
        {
            get { return Environment.GetEnvironmentVariable("FB_FIRST_NAME") ?? "Player"; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        /// <summary>
        /// The permissions are ignored and no dialog appears. Unlike the SDK, where the player may
        /// cancel, every call signs in with a fixed token, and the callback never sees an error or
        /// a cancellation.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = "1", TokenString = "local" };
            if (callback != null)
                callback(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// The method argument is ignored and no Graph request is sent. A query containing /picture
        /// is checked before /me, so "/me/picture" yields the blank texture rather than the profile
        /// dictionary.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "not logged in";
            }
            else if (query.Contains("/picture"))
            {
                result.Texture = new Texture2D(256, 256);
                result.Texture.name = "picture of " + FirstName;
            }
            else if (query.StartsWith("/me"))
            {
                result.ResultDictionary = new Dictionary<string, object>
                {
                    { "id", AccessToken.CurrentAccessToken.UserId },
                    { "first_name", FirstName },
                    { "last_name", string.Empty },
                    { "email", string.Empty },
                };
            }
            else
            {
                result.Error = "unknown query " + query;
            }
            if (callback != null)
                callback(result);
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            AppRequests.Add(title + ": " + message);
            Console.WriteLine("[sign-in] app request sent: " + title);
            if (callback != null)
                callback(new Result());
        }
    }
}
