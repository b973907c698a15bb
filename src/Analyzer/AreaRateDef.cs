/*
 * Holds screen areas as fractions of the game screen's width and height, plus per-ruler rates that
 * turn a found ruler (a diary-menu template or a floor name) into the screen's rectangle. The Area
 * constants are fixed. The rates are only reached through GetBaseRate, by the name of the ruler
 * that was matched. Callers then take the Area fractions of the screen found that way. Nothing
 * here changes after type initialization, so every caller reads the same shared instances.
 */
using System.Collections.Generic;

namespace MyTestOpenCV3.Analyzer
{
    /// <summary>
    /// ゲーム画面上の各エリアの位置（画面の幅・高さに対する割合）と、
    /// 基準にする物（日記メニュー・フロア名）から画面を求める比率。
    /// </summary>
    public static class AreaRateDef
    {
        /// <summary>
        /// A rectangle as fractions of the screen, with X and Y for the top-left corner and W and H
        /// for the size. On a 1280×720 screen, FADE starts near x 0.0295×1280 ≈ 37.8 and is about
        /// 0.9410×1280 ≈ 1204.5 wide.
        /// </summary>
        public class Area
        {
            public Area(double x, double y, double w, double h)
            {
                X = x; Y = y; W = w; H = h;
            }

            public double X { get; }
            public double Y { get; }
            public double W { get; }
            public double H { get; }
        }

        /// <summary>
        /// RateW/RateH: the screen's size in ruler widths/heights. OffsetRateX/Y: where the
        /// screen starts, measured from the ruler's top-left in ruler widths/heights.
        /// </summary>
        public class BaseRate
        {
            public BaseRate(double rateW, double rateH, double offsetRateX, double offsetRateY)
            {
                RateW = rateW; RateH = rateH; OffsetRateX = offsetRateX; OffsetRateY = offsetRateY;
            }

            public double RateW { get; }
            public double RateH { get; }
            public double OffsetRateX { get; }
            public double OffsetRateY { get; }
        }

        /// <summary>上部ステータス行（暗転判定）</summary>
        public static readonly Area FADE = new Area(0.0295, 0.0093, 0.9410, 0.0787);
        /// <summary>ステータス行の階層数</summary>
        public static readonly Area HEADER_FLOOR_NO = new Area(0.0295, 0.0093, 0.1042, 0.0787);
        /// <summary>暗転中の階層表示（数字、間隔、フロア名）</summary>
        public static readonly Area FLOOR = new Area(0.0295, 0.2708, 0.9410, 0.1597);
        /// <summary>メッセージウィンドウ</summary>
        public static readonly Area MESSAGE = new Area(0.0295, 0.6991, 0.9410, 0.2616);
        /// <summary>メッセージ1行目の話者名「ナオキ「」</summary>
        public static readonly Area NAOKI_MESSAGE = new Area(0.0694, 0.7569, 0.1354, 0.0556);
        /// <summary>メッセージ1行目の話者名「ガイバラ「」</summary>
        public static readonly Area GAIBARA_MESSAGE = new Area(0.0694, 0.7569, 0.1771, 0.0579);
        /// <summary>最終階の「すすむ」ウィンドウ周辺</summary>
        public static readonly Area NEXT_WINDOW = new Area(0.5503, 0.3287, 0.4201, 0.3310);

        /// <summary>
        /// One instance is shared by all three diary-menu template names, so whichever menu state
        /// matched, the screen is derived the same way.
        /// </summary>
        private static readonly BaseRate MENU = new BaseRate(1.6647, 3.1304, -0.3324, -0.9420);

        /// <summary>
        /// Keys must equal the matched names exactly, including the full-width brackets in the menu
        /// keys. Every floor entry shares RateH 10.0465 and OffsetRateY -3.0233 except 山頂の町
        /// (10.2857, -3.1190), so across floors mostly the width rates differ.
        /// </summary>
        private static readonly Dictionary<string, BaseRate> BASE_RATES = new Dictionary<string, BaseRate>
        {
            { "メニュー（新規）", MENU },
            { "メニュー（空き有）", MENU },
            { "メニュー（空き無）", MENU },
            { "渓谷の宿場", new BaseRate(2.6916, 10.0465, -0.7243, -3.0233) },
            { "杉並の旧街道", new BaseRate(2.2767, 10.0465, -0.6126, -3.0233) },
            { "食神のほこら", new BaseRate(2.4407, 10.0465, -0.6568, -3.0233) },
            { "掛軸裏の洞窟", new BaseRate(2.2326, 10.0465, -0.6008, -3.0233) },
            { "フェイの最終問題", new BaseRate(1.7944, 10.0465, -0.4829, -3.0233) },
            { "竹林の村", new BaseRate(3.2914, 10.0465, -0.8857, -3.0233) },
            { "山頂の町", new BaseRate(3.4699, 10.2857, -0.9398, -3.1190) },
            { "二面地蔵の谷", new BaseRate(2.2154, 10.0465, -0.5962, -3.0233) },
            { "奇岩谷", new BaseRate(4.4308, 10.0465, -1.1923, -3.0233) },
            { "地下水脈の村", new BaseRate(2.1818, 10.0465, -0.5909, -3.0233) },
            { "太陽の大地", new BaseRate(2.6791, 10.0465, -0.7209, -3.0233) },
            { "黄金都市", new BaseRate(3.3103, 10.0465, -0.8908, -3.0233) },
            { "虹の根もと", new BaseRate(2.8945, 10.0465, -0.7789, -3.0233) },
        };

        /// <summary>
        /// The rates of a ruler: a diary menu template's name or a floor name.
        /// </summary>
        public static BaseRate GetBaseRate(string name)
        {
            // The indexer throws KeyNotFoundException for a name not listed above and
            // ArgumentNullException for null; no default rate is given.
            return BASE_RATES[name];
        }
    }
}
