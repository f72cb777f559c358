using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;

namespace GameHttps
{
    /// <summary>
    /// The game's client for the rank server. A request is posted as JSON to ServerUrl + "/" + its type name; the
    /// reply body (or "Request timeout" when none came in time) is handed to the callback in Update, on the main thread.
    /// </summary>
    public class Https : SingletonBehaviour<Https>
    {
        public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080";
        public static float TimeoutSeconds = 10f;

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly ConcurrentQueue<Action> replies = new ConcurrentQueue<Action>();

        public void HttpsPost(HttpsData data, Action<string> callback)
        {
            Post(ServerUrl + "/" + data.GetType().Name, JsonConvert.SerializeObject(data), callback);
        }

        private async void Post(string url, string json, Action<string> callback)
        {
            string reply;
            try
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSeconds)))
                {
                    var res = await client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"), cts.Token).ConfigureAwait(false);
                    reply = await res.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // No answer: refused, dropped or too slow.
                reply = "Request timeout";
            }

            replies.Enqueue(() => callback(reply));
        }

        private void Update()
        {
            while (replies.TryDequeue(out var reply))
            {
                reply();
            }
        }

        /// <summary>
        /// Start-up login: sets GameGlobal.token (and the nickname the server knows), then calls onDone even when it failed.
        /// </summary>
        public void Login(Action onDone)
        {
            if (!PlayerPrefs.HasKey("Player.Uid"))
            {
                PlayerPrefs.SetString("Player.Uid", Guid.NewGuid().ToString("N"));
            }

            LoginData data = new LoginData();
            data.message.Add("uid", PlayerPrefs.GetString("Player.Uid"));
            HttpsPost(data, obj =>
            {
                var a = ReadReply<LoginData>(obj);
                if (a != null)
                {
                    GameGlobal.token = Convert.ToString(a.message["token"]);
                    var nickName = Convert.ToString(a.message["nickName"]);
                    if (!string.IsNullOrEmpty(nickName))
                    {
                        GameGlobal.nickName = nickName;
                        GameGlobal.isUpName = true;
                    }
                }

                if (onDone != null)
                    onDone();
            });
        }

        /// <summary>
        /// The reply read as T; null, with a warning logged, after a timeout or an error reply.
        /// </summary>
        public static T ReadReply<T>(string reply) where T : HttpsData
        {
            if (reply.Equals("Request timeout"))
            {
                Debug.LogWarning(reply);
                return null;
            }

            var a = JsonConvert.DeserializeObject<T>(reply);
            if (a.errCode < 0)
            {
                Debug.LogWarning(a.err);
                return null;
            }
            return a;
        }
    }
}
