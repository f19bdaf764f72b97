// Stands in for the Facebook SDK's FB class: a local sign-in of the player set by FB_USER_ID / FB_USER_NAME, friends from FB_FRIENDS ("id:name:score,..."), Graph queries answered from that data on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Sign-in, Graph queries and app requests are all answered locally on a later frame through
    /// Player.OnNextFrame, so no callback runs inside the call that starts it. The player and the
    /// friends are read from environment variables on each use. The player's own score exists only
    /// after a POST to me/scores, and it is kept in memory only.
    /// </summary>
    public static class FB
    {
        private static bool _loggedIn;
        private static long? _myScore;
        private static int _requestCount;

        public static bool IsLoggedIn
        {
            get { return _loggedIn; }
        }

        /// <summary>
        /// Unlike the Facebook SDK, which shows a login dialog the user can cancel, this stub
        /// ignores the permissions and always logs in on the next frame.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Player.OnNextFrame(() => {
                _loggedIn = true;
                AccessToken.CurrentAccessToken = new AccessToken(UserId);
                if (callback != null) callback(new Result(new Dictionary<string, object> { { "user_id", UserId } }));
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, Dictionary<string, string> formData = null)
        {
            Player.OnNextFrame(() => {
                Result r = Graph(query, method, formData);
                if (callback != null) callback(r);
            });
        }

        /// <summary>With no recipients given, the request goes to every friend not excluded, as a friend picker would offer;
        /// all friends known here play the game, so the filter "app_non_users" leaves none.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // The SDK shows a request dialog in which the user picks the recipients. Here they are
            // chosen without one, and an empty list or a player who is not logged in is reported
            // as a cancel.
            List<string> ids = new List<string>();
            if (to != null) ids.AddRange(to);
            else if (filters == null || !new List<object>(filters).Contains("app_non_users"))
            {
                List<string> excluded = excludeIds == null ? new List<string>() : new List<string>(excludeIds);
                foreach (string[] f in Friends())
                {
                    if (!excluded.Contains(f[0]) && (maxRecipients == null || ids.Count < maxRecipients)) ids.Add(f[0]);
                }
            }
            Debug.Log("FB AppRequest \"" + message + "\" to " + string.Join(",", ids));
            Player.OnNextFrame(() => {
                Result r;
                if (!_loggedIn || ids.Count == 0)
                {
                    r = new Result(new Dictionary<string, object> { { "cancelled", true } });
                    r.Cancelled = true;
                }
                else
                {
                    _requestCount++;
                    r = new Result(new Dictionary<string, object> { { "request", _requestCount.ToString() }, { "to", ids } });
                }
                if (callback != null) callback(r);
            });
        }

        private static string UserId
        {
            get { return Setting("FB_USER_ID", "10001"); }
        }

        private static string UserName
        {
            get { return Setting("FB_USER_NAME", "Player"); }
        }

        private static string Setting(string name, string def)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? def : v;
        }

        /// <summary>Each friend as { id, name, score }.</summary>
        private static List<string[]> Friends()
        {
            List<string[]> list = new List<string[]>();
            foreach (string item in Setting("FB_FRIENDS", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = item.Split(':');
                list.Add(new string[] { p[0].Trim(), p.Length > 1 ? p[1] : p[0].Trim(), p.Length > 2 ? p[2].Trim() : "0" });
            }
            return list;
        }

        private static Dictionary<string, object> User(string id, string name)
        {
            return new Dictionary<string, object> { { "id", id }, { "name", name } };
        }

        private static Dictionary<string, object> Score(string id, string name, long score)
        {
            return new Dictionary<string, object> { { "score", score }, { "user", User(id, name) } };
        }

        private static Result Fail(string error)
        {
            Result r = new Result(new Dictionary<string, object> { { "error", error } });
            r.Error = error;
            return r;
        }

        /// <summary>Answers "me", "ID", a POST of formData["score"] to "me/scores", "app/scores" and "ID/picture".</summary>
        private static Result Graph(string query, HttpMethod method, Dictionary<string, string> formData)
        {
            if (!_loggedIn) return Fail("not logged in");
            string path = query.TrimStart('/');
            Dictionary<string, string> args = new Dictionary<string, string>();
            int q = path.IndexOf('?');
            if (q >= 0)
            {
                foreach (string kv in path.Substring(q + 1).Split('&'))
                {
                    string[] p = kv.Split('=');
                    if (p.Length == 2) args[p[0]] = p[1];
                }
                path = path.Substring(0, q);
            }
            string[] parts = path.Split('/');
            string id = parts[0] == "me" ? UserId : parts[0];
            string edge = parts.Length > 1 ? parts[1] : "";

            // known users: the player and the friends
            Dictionary<string, string> names = new Dictionary<string, string>();
            names[UserId] = UserName;
            List<Dictionary<string, object>> scores = new List<Dictionary<string, object>>();
            if (_myScore != null) scores.Add(Score(UserId, UserName, _myScore.Value));
            foreach (string[] f in Friends())
            {
                names[f[0]] = f[1];
                scores.Add(Score(f[0], f[1], long.Parse(f[2])));
            }

            if (edge == "" && names.ContainsKey(id)) return new Result(User(id, names[id]));
            if (edge == "picture" && names.ContainsKey(id))
            {
                Result r = new Result(new Dictionary<string, object>());
                r.Texture = Picture(id, args.ContainsKey("width") ? int.Parse(args["width"]) : 50, args.ContainsKey("height") ? int.Parse(args["height"]) : 50);
                return r;
            }
            if (edge == "scores" && method == HttpMethod.POST && id == UserId)
            {
                _myScore = long.Parse(formData["score"]);
                return new Result(new Dictionary<string, object> { { "success", true } });
            }
            if (edge == "scores" && parts[0] == "app")
            {
                scores.Sort((a, b) => ((long)b["score"]).CompareTo((long)a["score"]));
                return new Result(new Dictionary<string, object> { { "data", scores } });
            }
            return Fail("unsupported request: " + query);
        }

        /// <summary>A plain picture of the asked size, in a colour made from the user id.</summary>
        private static Texture2D Picture(string id, int width, int height)
        {
            Texture2D tex = new Texture2D(width, height);
            int h = 0;
            foreach (char ch in id) h = h * 31 + ch;
            Color c = new Color((h & 255) / 255f, ((h >> 8) & 255) / 255f, ((h >> 16) & 255) / 255f, 1f);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++) tex.SetPixel(x, y, c);
            }
            tex.Apply();
            return tex;
        }
    }
}
