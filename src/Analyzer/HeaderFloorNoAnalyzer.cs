using OpenCvSharp;
using OpenCvSharp.Extensions;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using MyTestOpenCV3.Dungeons;

namespace MyTestOpenCV3.Analyzer
{
	/// <summary>
	/// 見出し内部エリアの階層数解析クラス
	/// </summary>
	public class HeaderFloorNoAnalyzer : ImageAnalyzerBase
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dpiX">画面dpi</param>
		/// <param name="dpiY">画面dpi</param>
		public HeaderFloorNoAnalyzer(float dpiX, float dpiY):base(dpiX, dpiY)
		{
		}
		#endregion
	}
}
