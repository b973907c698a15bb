/*
 * Records one scanned floor: its number and name, the elapsed time, the video frame positions, the
 * dungeon and progress at scan time, and the sector and mini-sector placement. The full
 * constructor fills only the floor, time, frame and progress fields, so sector fields, notes and
 * colors keep their defaults unless they are set afterwards. The results are serialized with
 * Newtonsoft.Json, and the screen rectangle is excluded.
 */
using System;
using OpenCvSharp;
using MyTestOpenCV3.Dungeons;
using Newtonsoft.Json;

namespace MyTestOpenCV3
{
    public class ScanResult
    {
        public bool LastOfMiniSector { get; set; }
        public bool LastOfSector { get; set; }

        //整数で固定
        public int FloorNumber { get; set; } = -1;

        public string FloorName { get; set; } = "";

        //経過時間
        public TimeSpan Time { get; set; } = new TimeSpan(-1);
        /// <summary>
        /// Defaults to 1 rather than 0.
        /// </summary>
        public long MiniSectorSize { get; set; } = 1;
        public string SectorName { get; set; } = "";

        //備考欄 8Fショートカット開始可能とか、ミニセクター開始（オワイマチ道場用）とか
        public string Note { get; set; } = "";

        public DungeonSectorBase.SectorColor SectorColor { get; set; } = DungeonSectorBase.SectorColor.NONE;
        public DungeonSectorBase.SectorColor MiniSectorColor { get; set; } = DungeonSectorBase.SectorColor.NONE;

        public ScanResult()
        {
        }

        public ScanResult(ScanStatus.Dungeon dungeon,int floorNum, string floorName, TimeSpan time, long videoFrameNo, long startFrameNo, long frameCount, ScanStatus.DungeonProgress progress)
        {
            Dungeon = dungeon;
            FloorNumber = floorNum;
            FloorName = floorName;
            Time = time;
            VideoFrameNo = videoFrameNo;
            StartVideoFrameNo = startFrameNo;
            FrameCount = frameCount;
            Progress = progress;
        }

        /// <summary>
        /// Newtonsoft.Json skips this property, so the rectangle is not written and reads back as a
        /// default Rect.
        /// </summary>
        [JsonIgnore]
        public OpenCvSharp.Rect FloorNameRect { get; set; }

        public long VideoFrameNo { get; set; }
        public long StartVideoFrameNo { get; set; }
        public long FrameCount { get; set; }
        //経過時間
        public TimeSpan? PassTime { get; set; }

        public ScanStatus.DungeonProgress Progress { get; set; } //スキャン時の方眼紙状態
        public ScanStatus.Dungeon Dungeon { get; set; }
        public TimeSpan ExcludedTime { get; set; } //フェード処理などの差し引き合計
        public long ExcludedFrameCount { get; set; }

        public TimeSpan? SegmentTime { get; set; } //スプリットタイム

        public long SectorVerionNo { get; set; }

        public long SectorNo { get; set; }
        public long MiniSectorNo { get; set; }
        public long AllSectorNo { get; set; }


        public TimeSpan? SectorTime { get; set; }
        public TimeSpan? MiniSectorTime { get; set; }

        /// <summary>
        /// Rounds Time.TotalSeconds to the given number of decimals with Math.Round's default
        /// to-even midpoint rule, so 83.456 s gives 83.5 and 2.25 s gives 2.2 at round=1.
        /// </summary>
        public double GetSecond(int round=1)
        {
            return Math.Round(Time.TotalSeconds, round);
        }

        /// <summary>
        /// Gives for example "12F: name: 83.5: STARTED", using one decimal of seconds.
        /// </summary>
        public override string ToString()
        {
            return $"{FloorNumber}F: {FloorName}: {GetSecond(1)}: {Progress}";
        }
    }
}
