/*
 * Holds application settings as public fields, stored as JSON through JsonUtil and shared through
 * one static instance. LoadInstance reads from the given path, or from config.json beside the
 * executing assembly, and falls back to a fresh object with the field defaults when loading yields
 * null. Get loads lazily on first use, and SaveInstance writes whichever instance is currently
 * held.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using OpenCvSharp;
using MyTestOpenCV3.Utils;

namespace MyTestOpenCV3.Models
{
    public class ConfigModel
    {
        private static ConfigModel singleton = null;

        /// <summary>
        /// Resolved once when the type initialises, from the folder of the running assembly.
        /// </summary>
        static string defaultPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\config.json";

        public static ConfigModel LoadInstance(string path = null)
        {
            // Replaces any instance already held, so a caller keeping an earlier reference from
            // Get will not see the reloaded values.
            singleton = JsonUtil.LoadJson<ConfigModel>(path ?? defaultPath) ?? new ConfigModel();
            return singleton;
        }

        public static void SaveInstance(string path = null)
        {
            JsonUtil.SaveJson(path ?? defaultPath, singleton);
        }

        public static ConfigModel Get()
        {
            return singleton ?? LoadInstance();
        }

        public string UpdateApiUrl = "http://ranking.example/api/v1/user/tools/sas";
        public string ShirenrankUrl = "https://ranking.example";

        /// <summary>
        /// {0} is a placeholder that receives an API key when the URL is formatted.
        /// </summary>
        public string FirebaseSignUpUrl = "https://identitytoolkit.googleapis.com/v1/accounts:signUp?key={0}";
        public string FirebaseTokenRefreshUrl = "https://securetoken.googleapis.com/v1/token?key={0}";

        public string FirebaseRTDBUrl = "https://YOUR-PROJECT-ID-default-rtdb.firebaseio.com/";
        public string FirebaseRTDBAPIKey = "YOUR_FIREBASE_API_KEY";
        public string FirebaseRTDBPath = "shiren/sfc/timeattack";
        public string FirebaseRTDBRunnerInfo = "summary";
        public string FirebaseRTDBSector = "sector";
        public string FirebaseRTDBMiniSector = "minisector";

        public string AuthInfoFile = "firebase_auth.json";

        public string CombineKey = "";
        public string UserHash = "";
        public string UserName = "名無しの風来人";
        public string ChannelUrl = "";
        public string SkipVersion = "";
        public bool EnableSendToServer = true;

        public bool UseLegacyCapture = false;

        public int MainWindowWidth = 0;
        public int MainWindowHeight = 0;
        public int SplitterDistance = 0;
        public float TimeLabelFontSize = 0;
        public bool TimeLabelResponsive = true;

    }
}
