/*
 * Anonymous sign-in and data writes against a Realtime Database over REST. ValidAndReAuth loads
 * the saved sign-in, or creates one through the sign-up endpoint, refreshes it near expiry and
 * writes it back to the config's AuthInfoFile. SetDataAsync and DeleteDataAsync do not sign in
 * themselves: they put whatever IdToken is held into the URL, so they depend on ValidAndReAuth
 * having run and succeeded first. The endpoint URLs come from ConfigModel as format strings that
 * take the API key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyTestOpenCV3.DAO
{
    /// <summary>
    /// Realtime Database への REST アクセス。匿名サインインの情報は ConfigModel.AuthInfoFile に保存する。
    /// </summary>
    public class FirebaseRealtimeDbManager
    {
        /// <summary>
        /// Saved as JSON in AuthInfoFile; ExpiresAt is UTC, computed when the token is received.
        /// </summary>
        public class AuthInfo
        {
            public string IdToken { get; set; }
            public string RefreshToken { get; set; }
            public string Uid { get; set; }
            public DateTime ExpiresAt { get; set; }
        }

        /// <summary>
        /// One client is shared by every instance and call.
        /// </summary>
        private static readonly HttpClient http = new HttpClient();
        private readonly string url;
        private readonly string apiKey;
        /// <summary>
        /// Null until ValidAndReAuth loads or creates a sign-in, and set back to null when a
        /// refresh is refused.
        /// </summary>
        private AuthInfo auth;
        /// <summary>
        /// A count of 1 lets one sign-in or refresh run at a time; a waiting caller then finds auth
        /// already set and skips a second sign-up.
        /// </summary>
        private readonly SemaphoreSlim authLock = new SemaphoreSlim(1, 1);

        public FirebaseRealtimeDbManager(string url, string apiKey)
        {
            this.url = url.TrimEnd('/') + "/";
            this.apiKey = apiKey;
        }

        /// <summary>
        /// Changes when a refused refresh leads to a fresh anonymous sign-up.
        /// </summary>
        public string Uid => auth?.Uid;

        /// <summary>
        /// Signs in anonymously when no sign-in is saved, refreshes an expired token, and answers
        /// whether a valid token is held. A refused refresh drops the saved sign-in, so the next
        /// call signs in anew; an unreachable server throws and keeps it.
        /// </summary>
        public async Task<bool> ValidAndReAuth()
        {
            // 計測開始直後は送信が重なるので、サインインは一度にひとつ
            await authLock.WaitAsync();
            try
            {
                var config = ConfigModel.Get();
                // The file is read only while nothing is held in memory, so a sign-in kept in
                // memory wins over the file.
                auth = auth ?? JsonUtil.LoadJson<AuthInfo>(config.AuthInfoFile);
                if (auth == null)
                {
                    var json = await PostAsync(string.Format(config.FirebaseSignUpUrl, apiKey),
                        new StringContent("{\"returnSecureToken\":true}", Encoding.UTF8, "application/json"));
                    // The server refused the sign-up (4xx); auth stays null, so the next call
                    // tries signing up again.
                    if (json == null) return false;
                    // The sign-up response uses camelCase fields, while the refresh response below
                    // uses snake_case.
                    auth = new AuthInfo
                    {
                        IdToken = (string)json["idToken"],
                        RefreshToken = (string)json["refreshToken"],
                        Uid = (string)json["localId"],
                        ExpiresAt = DateTime.UtcNow.AddSeconds((double)json["expiresIn"]),
                    };
                    JsonUtil.SaveJson(config.AuthInfoFile, auth);
                }
                else if (auth.ExpiresAt <= DateTime.UtcNow.AddMinutes(1))
                {
                    // Refreshes ahead of time: a token with 50 seconds left is already within the
                    // one-minute margin.
                    var json = await PostAsync(string.Format(config.FirebaseTokenRefreshUrl, apiKey),
                        new FormUrlEncodedContent(new Dictionary<string, string>
                        {
                            { "grant_type", "refresh_token" },
                            { "refresh_token", auth.RefreshToken },
                        }));
                    // The refresh token was refused; the sign-in is forgotten in memory and on
                    // disk, so the next call creates a new anonymous user with a new Uid.
                    // File.Delete does not throw when the file is absent.
                    if (json == null)
                    {
                        auth = null;
                        File.Delete(config.AuthInfoFile);
                        return false;
                    }
                    auth.IdToken = (string)json["id_token"];
                    auth.RefreshToken = (string)json["refresh_token"];
                    auth.Uid = (string)json["user_id"];
                    auth.ExpiresAt = DateTime.UtcNow.AddSeconds((double)json["expires_in"]);
                    JsonUtil.SaveJson(config.AuthInfoFile, auth);
                }
                // Even after a successful exchange this answers false when the token is empty or
                // already expired, for example when expires_in was 0.
                return !string.IsNullOrEmpty(auth.IdToken) && auth.ExpiresAt > DateTime.UtcNow;
            }
            finally
            {
                // Released in finally so that a 5xx or network exception does not leave every
                // later caller waiting forever.
                authLock.Release();
            }
        }

        /// <summary>
        /// Writes value as JSON at parent/key.
        /// </summary>
        public async Task SetDataAsync(string parent, string key, object value)
        {
            // PUT replaces the whole node at the path with the serialized value.
            var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            using (var response = await http.PutAsync(DataUrl(parent, key), content))
            {
                // A failed write throws HttpRequestException to the caller; nothing is retried
                // here.
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Removes parent/key and all below it.
        /// </summary>
        public async Task DeleteDataAsync(string parent, string key)
        {
            using (var response = await http.DeleteAsync(DataUrl(parent, key)))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        private string DataUrl(string parent, string key)
        {
            return $"{url}{parent.Trim('/')}/{key}.json?auth={Uri.EscapeDataString(auth?.IdToken ?? "")}";
        }

        /// <summary>
        /// A request the server refuses (4xx) answers null.
        /// </summary>
        private static async Task<JObject> PostAsync(string requestUrl, HttpContent content)
        {
            using (var response = await http.PostAsync(requestUrl, content))
            {
                // 4xx answers null so callers can tell a refusal apart; a 5xx throws at the next
                // line, and a 2xx body is parsed as a JSON object.
                if ((int)response.StatusCode >= 400 && (int)response.StatusCode < 500) return null;
                response.EnsureSuccessStatusCode();
                return JObject.Parse(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
