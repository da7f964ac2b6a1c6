// Stand-in for PlayFab's title backend: accounts by custom (device) id or Facebook id, display names, statistics and their
// leaderboards (whole, around the player, among Facebook friends), friends, account info, shared groups, and the title's
// CloudScript. A login holds for the connection it was made on.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class PlayFabService : Service
    {
        public class Account
        {
            public string Id, CustomId, FacebookId, DisplayName;
            public DateTime LastLogin;
            public readonly Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        public class SharedGroup
        {
            public readonly List<string> Members = new List<string>();
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
        }

        // By PlayFab id, in the order they were made.
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly Dictionary<string, SharedGroup> SharedGroups = new Dictionary<string, SharedGroup>();

        // The chat service's user token for a PlayFab id, which the CloudScript handleFetchElvonoToken hands on.
        // Hook: the chat service sets this when it is registered; while unset the script answers "chat service not available".
        public Func<string, string> ChatToken;

        FacebookService Facebook => Server.Get<FacebookService>("facebook");

        public PlayFabService()
        {
            On("LoginWithCustomID", (s, a) =>
            {
                string id = (string)a["CustomId"];
                return Login(s, Accounts.Values.FirstOrDefault(x => x.CustomId == id), a, x => x.CustomId = id);
            });
            On("LoginWithFacebook", (s, a) =>
            {
                var user = Facebook.UserOfToken((string)a["AccessToken"]);
                return Login(s, Accounts.Values.FirstOrDefault(x => x.FacebookId == user.Id), a, x => x.FacebookId = user.Id);
            });
            On("GetAccountInfo", (s, a) =>
            {
                string id = (string)a["PlayFabId"];
                var x = id == null ? Me(s) : Accounts.TryGetValue(id, out var other) ? other : throw new ServiceError("account not found: " + id);
                return new { AccountInfo = new { PlayFabId = x.Id, TitleInfo = new { x.DisplayName }, FacebookInfo = FacebookInfo(x) } };
            });
            On("UpdateUserTitleDisplayName", (s, a) => new { DisplayName = Me(s).DisplayName = (string)a["DisplayName"] });
            // The title keeps each player's highest value of a statistic.
            On("UpdatePlayerStatistics", (s, a) =>
            {
                var statistics = Me(s).Statistics;
                foreach (var update in a["Statistics"] ?? new JArray())
                {
                    string name = (string)update["StatisticName"];
                    int value = (int)update["Value"];
                    if (!statistics.TryGetValue(name, out int old) || value > old) statistics[name] = value;
                }
                return new { };
            });
            On("GetLeaderboard", (s, a) => Leaderboard(Ranked(a, Accounts.Values), (int?)a["StartPosition"] ?? 0, a));
            On("GetFriendLeaderboard", (s, a) =>
                Leaderboard(Ranked(a, Friends(Me(s), a).Prepend(Me(s))), (int?)a["StartPosition"] ?? 0, a));
            // A player with no value stands last, with 0.
            On("GetLeaderboardAroundPlayer", (s, a) =>
            {
                var me = Me(s);
                var ranked = Ranked(a, Accounts.Values);
                if (!ranked.Contains(me)) ranked.Add(me);
                int max = (int?)a["MaxResultsCount"] ?? 10;
                return Leaderboard(ranked, Math.Max(0, ranked.IndexOf(me) - max / 2), a);
            });
            On("GetFriendsList", (s, a) => new
            {
                Friends = Friends(Me(s), a).Select(x => new
                {
                    FriendPlayFabId = x.Id,
                    TitleDisplayName = x.DisplayName,
                    FacebookInfo = FacebookInfo(x),
                    Profile = new { x.LastLogin }
                }).ToList()
            });
            On("CreateSharedGroup", (s, a) =>
            {
                string id = (string)a["SharedGroupId"];
                // A missing SharedGroupId is an error in this stub, whereas PlayFab assigns a
                // random id when none is given.
                if (id == null || SharedGroups.ContainsKey(id)) throw new ServiceError("shared group id in use: " + id);
                var group = SharedGroups[id] = new SharedGroup();
                group.Members.Add(Me(s).Id);
                return new { SharedGroupId = id };
            });
            // Keys and GetMembers are ignored here: every key comes back and no member list does,
            // unlike PlayFab, which can filter by Keys and list members.
            On("GetSharedGroupData", (s, a) => new
            {
                Data = Group(a).Data.ToDictionary(d => d.Key, d => new { d.Value })
            });
            On("AddSharedGroupMembers", (s, a) =>
            {
                var members = Group(a).Members;
                members.AddRange(Ids(a).Where(id => !members.Contains(id)).Distinct());
                return new { };
            });
            On("RemoveSharedGroupMembers", (s, a) =>
            {
                Group(a).Members.RemoveAll(Ids(a).Contains);
                return new { };
            });
            // A null value removes its key.
            On("UpdateSharedGroupData", (s, a) =>
            {
                var data = Group(a).Data;
                // KeysToRemove is ignored in this stub, so only null values delete keys, unlike
                // PlayFab, which also removes the keys listed there.
                foreach (var p in (a["Data"] as JObject ?? new JObject()).Properties())
                    if (p.Value.Type == JTokenType.Null) data.Remove(p.Name);
                    else data[p.Name] = (string)p.Value;
                return new { };
            });
            On("ExecuteCloudScript", (s, a) =>
            {
                Me(s);
                string name = (string)a["FunctionName"];
                if (name != "handleFetchElvonoToken") throw new ServiceError("CloudScript function not found: " + name);
                string playFabId = (string)a["FunctionParameter"]?["playfab_id"];
                return new { FunctionName = name, FunctionResult = new { user_token = ChatToken(playFabId) } };
            });
        }

        object Login(Session s, Account account, JObject a, Action<Account> link)
        {
            bool created = account == null;
            if (created)
            {
                if ((bool?)a["CreateAccount"] != true) throw new ServiceError("user not found");
                account = new Account { Id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() };
                link(account);
                Accounts[account.Id] = account;
            }
            account.LastLogin = DateTime.UtcNow;
            s.Data["playfab"] = account.Id;
            return new { PlayFabId = account.Id, NewlyCreated = created };
        }

        Account Me(Session s)
        {
            if (s.Data.TryGetValue("playfab", out var id)) return Accounts[(string)id];
            throw new ServiceError("must be logged in to call this method");
        }

        object FacebookInfo(Account x) =>
            x.FacebookId == null ? null : new { x.FacebookId, FullName = Facebook.Users[x.FacebookId].Name };

        // The other players whose Facebook accounts are the player's Facebook friends.
        IEnumerable<Account> Friends(Account me, JObject a)
        {
            if (me.FacebookId == null || (bool?)a["IncludeFacebookFriends"] != true) return Enumerable.Empty<Account>();
            var friends = new HashSet<string>(Facebook.Friends(me.FacebookId).Select(u => u.Id));
            return Accounts.Values.Where(x => x.FacebookId != null && friends.Contains(x.FacebookId));
        }

        // Players with a value of the statistic, highest first (ties: earlier account first).
        List<Account> Ranked(JObject a, IEnumerable<Account> among)
        {
            string name = (string)a["StatisticName"];
            return among.Where(x => x.Statistics.ContainsKey(name)).OrderByDescending(x => x.Statistics[name]).ToList();
        }

        /// <summary>
        /// MaxResultsCount has no upper bound in this stub, while PlayFab limits it to 100.
        /// </summary>
        object Leaderboard(List<Account> ranked, int start, JObject a)
        {
            string name = (string)a["StatisticName"];
            return new
            {
                Leaderboard = ranked.Select((x, i) => new
                {
                    PlayFabId = x.Id,
                    x.DisplayName,
                    StatValue = x.Statistics.TryGetValue(name, out int v) ? v : 0,
                    Position = i
                }).Skip(start).Take((int?)a["MaxResultsCount"] ?? 10).ToList()
            };
        }

        SharedGroup Group(JObject a)
        {
            string id = (string)a["SharedGroupId"];
            if (id != null && SharedGroups.TryGetValue(id, out var group)) return group;
            throw new ServiceError("shared group not found: " + id);
        }

        static IEnumerable<string> Ids(JObject a) => (a["PlayFabIds"] ?? new JArray()).Select(t => (string)t);
    }
}
