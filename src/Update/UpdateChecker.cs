/*
 * Fetches JSON from the configured update URL and reads it into UpdateInfo's version, message and
 * link.
 */
using System.Net.Http;
using System.Threading.Tasks;
using MyTestOpenCV3.Models;
using Newtonsoft.Json;

namespace MyTestOpenCV3.Update
{
    /// <summary>
    /// 最新バージョン情報
    /// </summary>
    public class UpdateInfo
    {
        public string Version { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
    }

    public static class UpdateChecker
    {
        /// <summary>
        /// Reads the newest version's information from ConfigModel.UpdateApiUrl.
        /// </summary>
        public static async Task<UpdateInfo> CheckForUpdateAsync()
        {
            // Each call creates its own client, and network or HTTP errors from GetStringAsync
            // reach the caller as exceptions.
            using (var client = new HttpClient())
            {
                var json = await client.GetStringAsync(ConfigModel.Get().UpdateApiUrl);
                // Any field missing from the JSON stays null.
                return JsonConvert.DeserializeObject<UpdateInfo>(json);
            }
        }
    }
}
