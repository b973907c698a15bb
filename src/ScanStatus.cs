/*
 * Tracks the live state of a dungeon scan: the current dungeon and its progress, the fade state,
 * the timing of the run, and a rolling buffer of recent input images. TimerStart seeds start
 * offsets by dungeon. TimerElapsed and FrameCountElapsed combine those offsets with the stopwatch
 * and with frame numbers. StartFadeOut and StopFadeOut subtract a fade's duration from a
 * ScanResult. The buffer owns its images and disposes them on eviction or clear. CheckProgress
 * maps a floor name and number to a dungeon and a progress value, and can update the current
 * state.
 */
using System;
using System.Collections.Generic;
using OpenCvSharp;
using System.Diagnostics;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Dungeons;

namespace MyTestOpenCV3
{
    public class ScanStatus
    {
        /// <summary>
        /// Pairs the original frame with its binary version. The buffer disposes both Mats
        /// together.
        /// </summary>
        public class InputImage
        {
            public Mat OriginalImage { get; set; }
            public Mat BinaryImage { get; set; }
        }

        /// <summary>
        /// Lists the four dungeons besides NONE.
        /// </summary>
        public static Dungeon[] EnableDungeons = new[] { Dungeon.TM, Dungeon.SYOKU, Dungeon.KAKEJIKU, Dungeon.FEI };

        public Dungeon CurrentDungeon { get; set; }
        public DungeonProgress CurrentDungeonProgress { get; set; }

        public FinalNextWindow CurrentNextWindow { get; set; } = FinalNextWindow.NO_DISPLAY;
        
        public FadeState CurrentFadeState { get; set; } = FadeState.NONE;
        public int CurrentFloorNo { get; set; } = -1;
        /// <summary>
        /// StopWatchAll measures the whole run, and FadeOutTimer measures only the fade in
        /// progress.
        /// </summary>
        public Stopwatch StopWatchAll = new Stopwatch();
        public Stopwatch FadeOutTimer = new Stopwatch();

        /// <summary>
        /// TimerElapsed adds StartOffsetTime to the stopwatch and subtracts EndOffsetTime from it.
        /// </summary>
        public TimeSpan StartOffsetTime;
        public TimeSpan EndOffsetTime;

        public long TimeStartFrameNo;
        /// <summary>
        /// The frame calculations read this value, but nothing in this class advances it.
        /// </summary>
        public long CurrentFrameNo;

        public long StartOffsetFrame;
        public long FadeOutFrame;
        public long EndOffsetFrame;
        
        /// <summary>
        /// Holds the oldest image first and at most MAX_BUF_COUNT entries.
        /// </summary>
        List<InputImage> BufferedImageList { get; set; } = new List<InputImage>();
        public const int MAX_BUF_COUNT = 10;


        /// <summary>
        /// フェードアウト状態開始
        /// </summary>
        public void StartFadeOut(FloorInfoAnalyzer.ScanMode mode)
        {
            // While a fade is already timing, repeat calls keep the first start frame and the
            // running timer.
            if (!FadeOutTimer.IsRunning)
            {
                FadeOutTimer.Start();
                FadeOutFrame = CurrentFrameNo;

                CurrentFadeState = FadeState.FADE_OUT;
            }
        }

        /// <summary>
        /// フェードアウト状態終了
        /// フェードアウト時間を結果から差し引く。
        /// </summary>
        public void StopFadeOut(ScanResult scanResult, FloorInfoAnalyzer.ScanMode mode)
        {
            // Reads the elapsed fade time before Reset, because Reset zeroes it.
            var fadeTime = FadeOutTimer.Elapsed;
            FadeOutTimer.Reset();

            // A fade that began at frame 1000 and ends at 1045 excludes 45 frames.
            var frameCount = CurrentFrameNo - FadeOutFrame;
            FadeOutFrame = 0;
            CurrentFadeState = FadeState.FADE_IN;
            // Disposes the buffered images, so GetScanImageTarget only sees images added after
            // this call.
            ClearBufferdImageList();


            // Assigns the excluded amounts rather than adding them, then takes the same amounts
            // off the result's time and frame count.
            scanResult.ExcludedTime = fadeTime;
            scanResult.ExcludedFrameCount = frameCount;
            scanResult.Time = scanResult.Time - fadeTime;
            scanResult.FrameCount = scanResult.FrameCount - frameCount;
        }

        /// <summary>
        /// タイマースタート
        /// </summary>
        public void TimerStart(ScanResult scanResult, FloorInfoAnalyzer.ScanMode scanMode = FloorInfoAnalyzer.ScanMode.SCREEN_CAPTURE)
        {
            // Zeroes the result's time, then seeds the offsets from any time already excluded. FEI
            // adds 1.6 s and 73 frames, and other dungeons add 0.4 s and 12 frames. With 0.2 s
            // excluded outside FEI, StartOffsetTime becomes 0.6 s.
            scanResult.Time = new TimeSpan();
            if (CurrentDungeon == Dungeon.FEI)
            {
                StartOffsetTime = scanResult.ExcludedTime + new TimeSpan(0, 0, 0, 1, 600);
                StartOffsetFrame = scanResult.ExcludedFrameCount + 73;
                scanResult.FrameCount = 73;
            }
            else
            {
                StartOffsetTime = scanResult.ExcludedTime + new TimeSpan(0, 0, 0, 0, 400);
                StartOffsetFrame = scanResult.ExcludedFrameCount + 12;
                scanResult.FrameCount = 12;
            }

            // Frame counting starts from the current frame, and that frame is also stored on the
            // result.
            TimeStartFrameNo = CurrentFrameNo;
            scanResult.StartVideoFrameNo = TimeStartFrameNo;
   

            // Stopwatch.Start resumes rather than restarts, so TimerReset must run first or the
            // time from earlier runs keeps counting.
            StopWatchAll.Start();
        }

        /// <summary>
        /// タイマーストップ
        /// </summary>
        public void TimerStop(TimeSpan endOffset = new TimeSpan())
        {
            // Replaces any earlier end offset.
            EndOffsetTime = endOffset;
            StopWatchAll.Stop();
        }

        /// <summary>
        /// タイマーリセット
        /// </summary>
        public void TimerReset()
        {
            // Stopwatch.Reset also stops the watch. StartOffsetFrame and EndOffsetFrame are left
            // as they are.
            StartOffsetTime = new TimeSpan();
            EndOffsetTime = new TimeSpan();
            StopWatchAll.Reset();
            TimeStartFrameNo = 0;
        }

        /// <summary>
        /// 計測時間取得
        /// </summary>
        public TimeSpan TimerElapsed()
        {
            // With 60 s on the watch, a 0.4 s start offset and no end offset, the result is 60.4
            // s.
            return StopWatchAll.Elapsed + StartOffsetTime - EndOffsetTime;
        }


        /// <summary>
        /// 計測フレーム数取得
        /// </summary>
        public long FrameCountElapsed()
        {
            // With the current frame at 2000, the start frame at 1000, a start offset of 12 and no
            // end offset, the result is 1012.
            return CurrentFrameNo - TimeStartFrameNo + StartOffsetFrame - EndOffsetFrame;
        }

        public InputImage GetScanImageTarget()
        {
            if(BufferedImageList.Count >= 1)
            {
                // Picks an image about a third back from the newest one. Ten images give index 6,
                // three give 1 and one gives 0.
                var idx = BufferedImageList.Count - 1 - BufferedImageList.Count/3;
                idx = idx < 0 ?0 : idx;
                return BufferedImageList[idx];
            }
            // Only reached when the buffer is empty, where indexing throws
            // ArgumentOutOfRangeException.
            return BufferedImageList[0];
        }
        public void AddBufferdImageList(InputImage image)
        {
            // Once the buffer is full, the oldest entry's Mats are disposed before the new image
            // goes on the end.
            if(BufferedImageList.Count >= MAX_BUF_COUNT)
            {
                BufferedImageList[0].BinaryImage.Dispose();
                BufferedImageList[0].OriginalImage.Dispose();
                BufferedImageList.RemoveAt(0);
            }
            BufferedImageList.Add(image);
        }

        public void ClearBufferdImageList()
        {
            foreach(var img in BufferedImageList)
            {
                img.OriginalImage?.Dispose();
                img.BinaryImage?.Dispose();
            }
            BufferedImageList.Clear();
        }

        /// <summary>
        /// 方眼紙の階数と方向を見て、ダンジョンのステータスを決定する
        /// </summary>
        /// <param name="floorInfo"></param>
        /// <param name="updateCurrent"></param>
        public (Dungeon dungeon, string head, DungeonProgress progress) CheckProgress(ScanResult floorInfo, bool updateCurrent = true)
        {
            // An unrecognized floor name keeps the current dungeon and an empty head. The last
            // listed name sets NONE, which yields READY.
            var dun = CurrentDungeon;
            var head = "";
            var progress = DungeonProgress.READY;
            switch (floorInfo.FloorName)
            {
                case "杉並の旧街道":
                    dun = Dungeon.TM;
                    head = "テーブルマウンテン";
                    break;
                case "食神のほこら":
                    dun = Dungeon.SYOKU;
                    head = "食神のほこら";
                    break;
                case "掛軸裏の洞窟":
                    dun = Dungeon.KAKEJIKU;
                    head = "掛軸裏の洞窟";
                    break;
                case "フェイの最終問題":
                    dun = Dungeon.FEI;
                    head = "フェイの最終問題";
                    break;
                case "渓谷の宿場":
                    dun = Dungeon.NONE;
                    head = "渓谷の宿場";
                    break;
                default:
                    break;
            }

            // For example, an unknown name while in SYOKU, at a floor number of at least its
            // FLOOR_COUNT, still yields FINAL_FLOOR.
            switch (dun)
            {
                case Dungeon.TM:
                    // TM and FEI end on exactly 30 and their last floor; SYOKU and KAKEJIKU on
                    // their last floor and above.
                    progress =  floorInfo.FloorNumber == 30 ? DungeonProgress.FINAL_FLOOR : DungeonProgress.STARTED;
                    break;
                case Dungeon.SYOKU:
                    progress =  floorInfo.FloorNumber >= DungeonSectorBufusShrine.FLOOR_COUNT ? DungeonProgress.FINAL_FLOOR : DungeonProgress.STARTED;
                    break;
                case Dungeon.KAKEJIKU:
                    progress =  floorInfo.FloorNumber >= DungeonSectorScrollCave.FLOOR_COUNT ? DungeonProgress.FINAL_FLOOR : DungeonProgress.STARTED;
                    break;
                case Dungeon.FEI:
                    progress =  floorInfo.FloorNumber == DungeonSectorFeisFinalPuzzle.FLOOR_COUNT ? DungeonProgress.FINAL_FLOOR : DungeonProgress.STARTED;
                    break;
                default:
                    progress = DungeonProgress.READY;
                    break;
            }

            // Passing false evaluates the floor without changing CurrentDungeon or
            // CurrentDungeonProgress.
            if (updateCurrent)
            {
                CurrentDungeon = dun;
                CurrentDungeonProgress = progress;
            }
            return (dun, head, progress);
        }

        public enum FinalNextWindow
        {
            /// <summary>
            /// ネクスト未表示
            /// </summary>
            NO_DISPLAY,

            /// <summary>
            /// ネクスト発見
            /// </summary>
            DISPLAYED,
        }


        public enum Dungeon
        {
            NONE,
            TM,
            SYOKU,
            KAKEJIKU,
            FEI
        }

        /// <summary>
        /// READY is 0, so an unassigned CurrentDungeonProgress reads as READY. NONE is set
        /// explicitly to -1.
        /// </summary>
        public enum DungeonProgress
        {
            /// <summary>
            /// スキャン準備完了
            /// </summary>
            READY,

            /// <summary>
            /// 計測中
            /// </summary>
            STARTED,

            /// <summary>
            /// 最終フロア
            /// </summary>
            FINAL_FLOOR,

            /// <summary>
            /// 完了
            /// </summary>
            COMPLETE,

            /// <summary>
            /// リセット
            /// </summary>
            FORCE_RESET,

            /// <summary>
            /// 失敗
            /// </summary>
            FAILED,

            /// <summary>
            /// 記録: クリア
            /// </summary>
            BEST,

            /// <summary>
            /// 記録: リタイア
            /// </summary>
            GIVEUP,

            /// <summary>
            /// 非スキャン状態
            /// </summary>
            NONE = -1,

        };

        /// <summary>
        /// NONE comes last, so default(FadeState) would be FADE_OUT, and CurrentFadeState is
        /// initialized to NONE explicitly.
        /// </summary>
        public enum FadeState
        {
            /// <summary>
            /// フェードアウト開始
            /// </summary>
            FADE_OUT,

            /// <summary>
            /// フェードイン開始
            /// </summary>
            FADE_IN,

            /// <summary>
            /// 通常状態
            /// </summary>
            NONE,
        }
    }

}
