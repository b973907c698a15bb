/*
 * Recognizes floors of one dungeon from floor-name image templates and detects when its final
 * floor is cleared. AnalyzeFloorInfo lets the base class read the floor, then replaces the number
 * for named special floors. AnalyzeFinalFloor is a two-step state machine held in the analyzer's
 * CurrentStatus. First it detects the "next" window with IsNextWindow and marks it DISPLAYED. Then
 * a dark fade region or a fade-in completes the dungeon and stops the timer. A dark screen with no
 * window falls back to normal floor analysis.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Collections.Generic;
using System.Drawing;

using System.Linq;

namespace MyTestOpenCV3.Dungeons
{
    internal class DungeonTableMountain : DungeonBase
    {
        public DungeonTableMountain() : base(
            new FloorNameTemplate(Properties.Resources.suginami, "杉並の旧街道"), new DungeonSectorTableMountain())
        {
            // These add to the first template passed to the base constructor; all are checked when
            // the floor name is matched.
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.chikurin, "竹林の村"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.sancho_machi, "山頂の町"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.nimen, "二面地蔵の谷"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.kigan, "奇岩谷"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.chikasui, "地下水脈の村"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.taiyo, "太陽の大地"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.ougon, "黄金都市"));
            FloorNameTemplates.Add(new FloorNameTemplate(Properties.Resources.niji, "虹の根もと"));
        }

        /// <summary>
        /// Maps a recognized floor name to a fixed floor number. Three names share 29, so they
        /// cannot be told apart by number.
        /// </summary>
        private readonly Dictionary<string, int> specialFloorDic = new Dictionary<string, int>
        {
            { "竹林の村", 4},
            { "山頂の町", 7},
            { "二面地蔵の谷", 9},
            { "奇岩谷", 14},
            { "地下水脈の村", 21},
            { "太陽の大地", 29},
            { "黄金都市", 29},
            { "虹の根もと", 29},
        };

        public override ScanResult AnalyzeFloorInfo(FloorInfoAnalyzer analyzer, ScanStatus.InputImage inputImage)
        {
            var scanResult = base.AnalyzeFloorInfo(analyzer, inputImage);
            // For example, a base result named "奇岩谷" gets floor 14. Names missing from the table
            // keep the number the base analysis produced.
            scanResult.FloorNumber =
                specialFloorDic.TryGetValue(scanResult.FloorName, out int floorNumber) ? floorNumber : scanResult.FloorNumber;
            return scanResult;
        }

        public override ScanResult AnalyzeFinalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input)
        {
            var current = analyzer.CurrentStatus;
            var setting = analyzer.AreaSetting;
            // The fade-check region is turned to grayscale and thresholded at 100, so only pixels
            // brighter than 100 become 255.
            using (Mat clipMat = input.OriginalImage.CloneEx(setting.FadeCheckRect))
            using (Mat clipBin = clipMat.CvtColor(ColorConversionCodes.RGBA2GRAY))
            using (Mat clipAfter = clipBin.Threshold(100.0, 255.0, ThresholdTypes.Binary))
            {
                analyzer.CvImShow("clipBin", clipAfter);

                // Once the window is DISPLAYED, IsNextWindow is not run again. Control moves on to
                // waiting for the screen to go dark.
                if (current.CurrentNextWindow != ScanStatus.FinalNextWindow.DISPLAYED && IsNextWindow(analyzer, input))
                {
                    current.CurrentNextWindow = ScanStatus.FinalNextWindow.DISPLAYED;
                    // The result reports floor 30 while the run waits for the screen to darken
                    // after the window.
                    return new ScanResult(current.CurrentDungeon, 30, "すすむ暗転待ち",
                                          current.TimerElapsed(), current.CurrentFrameNo, current.TimeStartFrameNo,
                                          current.FrameCountElapsed(), current.CurrentDungeonProgress);
                }
                else if (clipAfter.Mean()[0] <= 2 || current.CurrentFadeState == ScanStatus.FadeState.FADE_IN)
                {
                    if (current.CurrentNextWindow == ScanStatus.FinalNextWindow.DISPLAYED)
                    {
                        // Completion also resets the window state to NO_DISPLAY, so the next
                        // detection starts the cycle over.
                        current.CurrentDungeonProgress = ScanStatus.DungeonProgress.COMPLETE;
                        current.CurrentNextWindow = ScanStatus.FinalNextWindow.NO_DISPLAY;
                        current.TimerStop();
                        return new ScanResult(current.CurrentDungeon, 30, "クリア", current.TimerElapsed(),
                                              current.CurrentFrameNo, current.TimeStartFrameNo,
                                              current.FrameCountElapsed(), current.CurrentDungeonProgress);
                    }

                    // A dark or fading-in screen seen before any window is handled as an ordinary
                    // floor transition.
                    return AnalyzeNomalFloor(analyzer, input);
                }
            }

            // This empty result is returned when the window is not detected and the screen is not
            // dark.
            return new ScanResult();
        }

        /// <summary>
        /// Reports whether the "next" window appears in NextWindowRect. First it looks for a
        /// contour shaped like the window, then confirms the crop against the stored template.
        /// </summary>
        protected bool IsNextWindow(FloorInfoAnalyzer analyzer, ScanStatus.InputImage inputImage)
        {
            var setting = analyzer.AreaSetting;
            var binMat = inputImage.BinaryImage;
            var orgMat = inputImage.OriginalImage;
            double threshold = 0.50;
            // The limits come from the whole binary image, not the clipped region. At 1280x720 a
            // box must be 256–384 wide and 108–180 tall, with a contour area of at least 64*36 =
            // 2304.
            double minWidth = binMat.Width * 0.200;
            double maxWidth = binMat.Width * 0.300;
            double minHeight = binMat.Height * 0.150;
            double maxHeight = binMat.Height * 0.250;
            double middleSize = binMat.Width * 0.05 * (binMat.Height * 0.05);

            using (Mat clipMat = orgMat.CloneEx(setting.NextWindowRect))
            using (Mat clipBin = clipMat.CvtColor(ColorConversionCodes.RGBA2GRAY))
            using (Mat clipAfter = clipBin.Threshold(analyzer.ThresholdValue, 255.0, analyzer.ThresholdType))
            {
                analyzer.CvImShow("nextArea", clipAfter);

                // Only the first contour in list order that passes both the area and size checks
                // is used.
                var hitContour = clipAfter
                            .FindContoursAsMat(RetrievalModes.List, ContourApproximationModes.ApproxSimple)
                            .FirstOrDefault(c =>
                            {
                                var rect = c.BoundingRect();
                                var size = c.ContourArea();
                                if (size < middleSize) { return false; }
                                return minWidth <= rect.Width && rect.Width <= maxWidth
                                            && minHeight <= rect.Height && rect.Height <= maxHeight;
                            });

                if (hitContour != null)
                {
                    // The template is scaled to the crop's exact size. The thresholded crop is
                    // converted to three-channel BGR before matching.
                    using (Mat target = clipAfter.CloneEx(hitContour.BoundingRect()))
                    using (var next = Properties.Resources.next)
                    using (Bitmap scaledTemplate = analyzer.GetTemplate(target.Width, target.Height, next))
                    using (Mat templateMat = BitmapConverter.ToMat(scaledTemplate))
                    using (Mat targetMatGray = target.CvtColor(ColorConversionCodes.GRAY2BGR))
                    {
                        analyzer.CvImShow("targetMatGray", targetMatGray);
                        var result = analyzer.MatchTemplate(targetMatGray, templateMat);
                        // Item3 of the match result must reach 0.50 to count as the window.
                        return result.Item3 >= threshold;
                    }
                }
            }
            return false;
        }




    }
}
