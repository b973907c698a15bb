/*
 * Groups a setting status with the OpenCV rectangles for the screen regions that are checked:
 * floor info, three message areas, a next window, a fade check and a header floor number check.
 */
using OpenCvSharp;

namespace MyTestOpenCV3
{
    public class ScanAreaSetting
    {
        /// <summary>
        /// An unassigned status reads as NOT_EXIST, because that member is pinned to zero.
        /// </summary>
        public Status CurrentStatus { get; set; }
        public OpenCvSharp.Rect FloorInfoRect { get; set; }

        public OpenCvSharp.Rect MessageGaibaraRect { get; set; }
        public OpenCvSharp.Rect MessageNaokiRect { get; set; }
        public OpenCvSharp.Rect MessageRect { get; set; }

        public OpenCvSharp.Rect NextWindowRect { get; set; }
        public OpenCvSharp.Rect FadeCheckRect { get; set; }
        public OpenCvSharp.Rect HeaderFloorNumCheckRect { get; set; }

        /// <summary>
        /// エリア設定状態
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Fixed at zero, so default(Status) and any newly created setting start here.
            /// </summary>
            NOT_EXIST = 0,
            AUTO_SET,
            /// <summary>
            /// 最初に読めたフロア名から自動設定する
            /// </summary>
            READY,
            /// <summary>
            /// 取得画像がゲーム画面そのもの（固定位置を読む）
            /// </summary>
            DOCK,

        };
    }
}
