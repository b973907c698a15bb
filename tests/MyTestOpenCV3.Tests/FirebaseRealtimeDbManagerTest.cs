using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using MyTestOpenCV3.DAO;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.Utils;
using Newtonsoft.Json.Linq;
using ServiceStandIn;
using Xunit;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// The realtime database client against the stand-in server, set up as config.json would.
    /// </summary>
    public class FirebaseRealtimeDbManagerTest : IDisposable
    {
        /// <summary>
        /// Random name under the temp path; Dispose deletes it only if it exists.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Null until Start runs; Dispose uses ?. so a test that fails earlier still cleans up.
        /// </summary>
        private Server server;

        private FirebaseRealtimeDbManager Start(int tokenSeconds = 3600)
        {
            // Must come before StartServer, which writes its URLs into whatever ConfigModel.Get()
            // returns.
            var config = ConfigModel.LoadInstance(Path.Combine(dir, "config.json"));
            server = FormTestBase.StartServer(new Options { TokenSeconds = tokenSeconds });
            config.AuthInfoFile = Path.Combine(dir, "firebase_auth.json");
            // "standin" matches the API key StartServer puts in the config.
            return new FirebaseRealtimeDbManager(config.FirebaseRTDBUrl, "standin");
        }

        /// <summary>
        /// Reloaded from the file on every access, so after a refresh it shows what the manager
        /// last saved.
        /// </summary>
        private FirebaseRealtimeDbManager.AuthInfo SavedAuth =>
            JsonUtil.LoadJson<FirebaseRealtimeDbManager.AuthInfo>(ConfigModel.Get().AuthInfoFile);

        private async Task<JToken> Read(string path)
        {
            using (var http = new HttpClient())
            {
                // GetStringAsync throws on a refused request, so a bad token fails the test here
                // rather than yielding an error body.
                return JToken.Parse(await http.GetStringAsync($"{server.BaseUrl}db/{path}.json?auth={Uri.EscapeDataString(SavedAuth.IdToken)}"));
            }
        }

        public void Dispose()
        {
            server?.Dispose();
            // Replaces the shared ConfigModel instance so the next test does not inherit this
            // one's server URLs and auth file.
            ConfigModel.LoadInstance(Path.Combine(dir, "none.json"));
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        [Fact]
        public async Task SignsInWritesAndDeletes()
        {
            var db = Start();
            // With no saved auth file, this call signs in and writes the new Uid to AuthInfoFile.
            Assert.True(await db.ValidAndReAuth());
            Assert.False(string.IsNullOrEmpty(db.Uid));
            Assert.Equal(db.Uid, SavedAuth.Uid);

            var parent = $"shiren/sfc/timeattack/{db.Uid}";
            await db.SetDataAsync(parent, "summary", new { UserName = "風来人", FloorNumber = 3 });
            await db.SetDataAsync($"{parent}/sector", "1", new { SectorColor = "GREEN" });
            Assert.Equal("風来人", (string)(await Read(parent))["summary"]["UserName"]);
            Assert.Equal("GREEN", (string)(await Read($"{parent}/sector/1"))["SectorColor"]);

            // A deleted child reads back as JSON null; deleting the last key under timeattack
            // leaves nothing, so even the root "shiren" reads null.
            await db.DeleteDataAsync(parent, "sector");
            Assert.Equal(JTokenType.Null, (await Read($"{parent}/sector")).Type);
            await db.DeleteDataAsync("shiren/sfc/timeattack", db.Uid);
            Assert.Equal(JTokenType.Null, (await Read("shiren")).Type);
        }

        [Fact]
        public async Task RefreshesAnExpiringToken()
        {
            // トークンの残りが1分未満なら次の呼び出しで更新する
            var db = Start(tokenSeconds: 30);
            Assert.True(await db.ValidAndReAuth());
            var first = SavedAuth;

            Assert.True(await db.ValidAndReAuth());
            // The refresh replaces the token but keeps the account, and the new token is accepted
            // for the write below.
            Assert.NotEqual(first.IdToken, SavedAuth.IdToken);
            Assert.Equal(first.Uid, db.Uid);
            await db.SetDataAsync("shiren", db.Uid, 1);
            Assert.Equal(1, (int)await Read($"shiren/{db.Uid}"));
        }

        [Fact]
        public async Task RefusedTokens()
        {
            var db = Start();
            // Tokens the server never issued, with an expiry an hour away.
            var auth = new FirebaseRealtimeDbManager.AuthInfo
            {
                IdToken = "forged", RefreshToken = "forged", Uid = "nobody", ExpiresAt = DateTime.UtcNow.AddHours(1),
            };
            JsonUtil.SaveJson(ConfigModel.Get().AuthInfoFile, auth);

            // 期限内でもサーバーが認めないトークンでは書き込めない
            Assert.True(await db.ValidAndReAuth());
            // The call above passed on expiry alone; the server's refusal only shows on the write.
            await Assert.ThrowsAsync<HttpRequestException>(() => db.SetDataAsync("shiren", "nobody", 1));

            // 更新を拒まれたサインインは捨て、次の呼び出しで新しくサインインする
            auth.ExpiresAt = DateTime.UtcNow;
            JsonUtil.SaveJson(ConfigModel.Get().AuthInfoFile, auth);
            // A fresh manager reads the auth file now marked as expired.
            db = new FirebaseRealtimeDbManager(ConfigModel.Get().FirebaseRTDBUrl, "standin");
            // The expired token forces a refresh, which the server refuses: the call returns false
            // and deletes the auth file.
            Assert.False(await db.ValidAndReAuth());
            Assert.False(File.Exists(ConfigModel.Get().AuthInfoFile));
            // With no file left, this call signs in anew under a different account, which can
            // write.
            Assert.True(await db.ValidAndReAuth());
            Assert.NotEqual("nobody", db.Uid);
            await db.SetDataAsync("shiren", db.Uid, 1);
        }
    }
}
