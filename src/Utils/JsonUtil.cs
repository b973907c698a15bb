using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace MyTestOpenCV3.Utils
{
    /// <summary>
    /// JSON ファイルの読み書き
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// A missing file loads as the type's default (null for classes).
        /// </summary>
        public static T LoadJson<T>(string path)
        {
            if (!File.Exists(path))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8));
        }

        /// <summary>
        /// Creates the file's folder when it does not exist yet.
        /// </summary>
        public static void SaveJson(string path, object value)
        {
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
