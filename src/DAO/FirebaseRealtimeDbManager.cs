using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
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
        public class AuthInfo
        {
            public string IdToken { get; set; }
            public string RefreshToken { get; set; }
            public string Uid { get; set; }
            public DateTime ExpiresAt { get; set; }
        }

        private static readonly HttpClient http = new HttpClient();
        private readonly string url;
        private readonly string apiKey;
        private AuthInfo auth;

        public FirebaseRealtimeDbManager(string url, string apiKey)
        {
            this.url = url.TrimEnd('/') + "/";
            this.apiKey = apiKey;
        }

        public string Uid => auth?.Uid;

        /// <summary>
        /// Signs in anonymously when no sign-in is saved, refreshes an expired token, and answers
        /// whether a valid token is held. A refused refresh drops the saved sign-in, so the next
        /// call signs in anew.
        /// </summary>
        public async Task<bool> ValidAndReAuth()
        {
            var config = ConfigModel.Get();
            auth = auth ?? JsonUtil.LoadJson<AuthInfo>(config.AuthInfoFile);
            if (auth == null)
            {
                var json = await PostAsync(string.Format(config.FirebaseSignUpUrl, apiKey),
                    new StringContent("{\"returnSecureToken\":true}", Encoding.UTF8, "application/json"));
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
                try
                {
                    var json = await PostAsync(string.Format(config.FirebaseTokenRefreshUrl, apiKey),
                        new FormUrlEncodedContent(new Dictionary<string, string>
                        {
                            { "grant_type", "refresh_token" },
                            { "refresh_token", auth.RefreshToken },
                        }));
                    auth.IdToken = (string)json["id_token"];
                    auth.RefreshToken = (string)json["refresh_token"];
                    auth.Uid = (string)json["user_id"];
                    auth.ExpiresAt = DateTime.UtcNow.AddSeconds((double)json["expires_in"]);
                    JsonUtil.SaveJson(config.AuthInfoFile, auth);
                }
                catch (HttpRequestException)
                {
                    auth = null;
                    System.IO.File.Delete(config.AuthInfoFile);
                    return false;
                }
            }
            return !string.IsNullOrEmpty(auth.IdToken) && auth.ExpiresAt > DateTime.UtcNow;
        }

        /// <summary>
        /// Writes value as JSON at parent/key.
        /// </summary>
        public async Task SetDataAsync(string parent, string key, object value)
        {
            var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            using (var response = await http.PutAsync(DataUrl(parent, key), content))
            {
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

        private static async Task<JObject> PostAsync(string requestUrl, HttpContent content)
        {
            using (var response = await http.PostAsync(requestUrl, content))
            {
                response.EnsureSuccessStatusCode();
                return JObject.Parse(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
