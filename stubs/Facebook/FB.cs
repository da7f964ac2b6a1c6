// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init, login, logout, the Graph API calls the game makes (/me and a
// user's picture) and app requests go to the stand-in server's "facebook" service; callbacks run on the game's frame loop.
// The user who logs in is the one the setting GAME_FB_USER names (read at each login); no art here, so a picture is blank.
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using StandIn;
    using UnityEngine;

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppRequestResult : IResult { }

    class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
    }

    public static class FB
    {
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        // A new start of the SDK: no login is kept from before.
        public static void Init() { AccessToken.CurrentAccessToken = null; }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            string user = Environment.GetEnvironmentVariable("GAME_FB_USER");
            Send("login", new JObject { ["user"] = user }, callback, r =>
            {
                AccessToken.CurrentAccessToken = new AccessToken { TokenString = (string)r["TokenString"], UserId = (string)r["UserId"] };
                return new Result();
            });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        // "/me?fields=..." gives the user's id and name; "/{id}/picture..." gives that user's picture.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var path = query.Split('?')[0].Trim('/').Split('/');
            if (path.Length == 1 && path[0] == "me")
                Send("me", Token(), callback, r => new Result { ResultDictionary = r.ToObject<Dictionary<string, object>>() });
            else if (path.Length == 2 && path[1] == "picture")
                Send("picture", Token(new JObject { ["id"] = path[0] }), callback, r => new Result { Texture = new Texture2D(128, 128) { name = (string)r["id"] } });
            else
                EngineHost.Later(0, () => callback?.Invoke(new Result { Error = "unsupported Graph API query: " + query }));
        }

        // The invite goes to every friend.
        public static void AppRequest(string message, FacebookDelegate<IAppRequestResult> callback = null)
        {
            Send("appRequest", Token(new JObject { ["message"] = message }), callback, r => new Result { ResultDictionary = r.ToObject<Dictionary<string, object>>() });
        }

        static JObject Token(JObject args = null)
        {
            args = args ?? new JObject();
            args["token"] = AccessToken.CurrentAccessToken?.TokenString;
            return args;
        }

        static void Send<T>(string op, JObject args, FacebookDelegate<T> callback, Func<JToken, Result> result) where T : IResult =>
            ServerClient.Instance.Request("facebook", op, args,
                r => callback?.Invoke((T)(IResult)result(r)),
                e => callback?.Invoke((T)(IResult)new Result { Error = e }));
    }
}
