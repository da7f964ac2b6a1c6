// Stand-in for Facebook's sign-in and Graph API: each login names its user (made on first use), gets an access token, and
// every other user the server knows is the user's friend.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class FacebookService : Service
    {
        public class User { public string Id, Name; }

        // By Facebook id.
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        readonly Dictionary<string, User> tokens = new Dictionary<string, User>();

        public FacebookService()
        {
            On("login", (s, a) =>
            {
                string name = (string)a["user"];
                if (string.IsNullOrEmpty(name)) throw new ServiceError("no Facebook user named");
                var user = Users.Values.FirstOrDefault(u => u.Name == name);
                if (user == null)
                {
                    user = new User { Id = (100000000000001L + Users.Count).ToString(), Name = name };
                    Users[user.Id] = user;
                }
                // Tokens made here never expire and stay valid while the server runs, unlike
                // Facebook access tokens, which expire.
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = user;
                return new { UserId = user.Id, TokenString = token };
            });
            On("me", (s, a) =>
            {
                var user = UserOfToken((string)a["token"]);
                return new { id = user.Id, name = user.Name };
            });
            On("picture", (s, a) =>
            {
                // Only the id comes back here, with no image or URL, unlike the Graph API's
                // picture request.
                UserOfToken((string)a["token"]);
                if (!Users.TryGetValue((string)a["id"] ?? "", out var user)) throw new ServiceError("unknown Facebook user " + a["id"]);
                return new { id = user.Id };
            });
            // An invite goes to every friend.
            On("appRequest", (s, a) =>
            {
                var user = UserOfToken((string)a["token"]);
                return new { request = Guid.NewGuid().ToString("N"), to = Friends(user.Id).Select(f => f.Id).ToList() };
            });
        }

        public User UserOfToken(string token)
        {
            if (token != null && tokens.TryGetValue(token, out var user)) return user;
            throw new ServiceError("invalid Facebook access token");
        }

        public IEnumerable<User> Friends(string id) => Users.Values.Where(u => u.Id != id);
    }
}
