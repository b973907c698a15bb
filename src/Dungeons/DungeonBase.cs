/*
 * Reads the floor banner and fade transitions from captured frames, as the shared base of the
 * dungeon classes. AnalyzeNomalFloor watches a screen strip for a fade to black and buffers frames
 * while it lasts. When the screen lights again, it runs AnalyzeFloorInfo on an image picked by the
 * status. AnalyzeFloorInfo splits the banner's contours into number and name groups, then
 * template-matches digits against TEMPLATE_LIST and the name against FloorNameTemplates.
 * Subclasses supply AnalyzeFinalFloor and can use AnalyzeConvesationMessage to spot a dialogue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Properties;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace MyTestOpenCV3.Dungeons
{
    public abstract class DungeonBase
    {
        public readonly FloorNameTemplate MainTemplate = null;
        public readonly DungeonSectorBase DungeonSector = null;
        public abstract ScanResult AnalyzeFinalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input);

        public TARecord MyBestRecord { get; set; } = null;
        public TARecord SeasonBestRecord { get; set; } = null;

        /// <summary>
        /// Each entry's No equals its index, and MatchTemplateFloorNo writes ResultVal and Hit onto
        /// these shared objects on every call, so the last scores stay readable afterwards.
        /// </summary>
        public readonly List<FloorNoTemplate> TEMPLATE_LIST = new List<FloorNoTemplate>()
        {
            new FloorNoTemplate(Resources.d_00, 0),
            new FloorNoTemplate(Resources.d_01, 1),
            new FloorNoTemplate(Resources.d_02, 2),
            new FloorNoTemplate(Resources.d_03, 3),
            new FloorNoTemplate(Resources.d_04, 4),
            new FloorNoTemplate(Resources.d_05, 5),
            new FloorNoTemplate(Resources.d_06, 6),
            new FloorNoTemplate(Resources.d_07, 7),
            new FloorNoTemplate(Resources.d_08, 8),
            new FloorNoTemplate(Resources.d_09, 9)
        };

        /// <summary>
        /// Name candidates for AnalyzeFloorName: this fixed entry, plus the main template that the
        /// constructor appends and any entries a subclass adds.
        /// </summary>
        public readonly List<FloorNameTemplate> FloorNameTemplates = new List<FloorNameTemplate>()
        {
            new FloorNameTemplate(Resources.keikoku, "渓谷の宿場"),
        };

        public DungeonBase(FloorNameTemplate mainTemplate,DungeonSectorBase sector)
        {
            this.MainTemplate = mainTemplate;
            // Field initializers have already run, so the main template is appended after the
            // fixed entry.
            this.FloorNameTemplates.Add(mainTemplate);
            this.DungeonSector = sector;
        }
        /// <summary>
        /// Returns a filled ScanResult only on the first lit frame after a fade-out; every other
        /// frame gets an empty one.
        /// </summary>
        public ScanResult AnalyzeNomalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input)
        {
            var status = analyzer.CurrentStatus;
            var setting = analyzer.AreaSetting;
            var mode = analyzer.CurrentScanMode;
            var orgMat = input.OriginalImage;
            var binMat = input.BinaryImage;
            // In DOCK mode the fade check uses the top quarter of the frame, e.g. rows 0 to 269 of
            // a 1080-row image; otherwise it uses FadeCheckRect.
            Rect clipRect = setting.CurrentStatus == ScanAreaSetting.Status.DOCK ? new Rect(0, 0, orgMat.Width, orgMat.Height / 4) : setting.FadeCheckRect;
            //画面上部分しかみない
            using (Mat clip = orgMat.CloneEx(clipRect))
            using (Mat clipGray = clip.CvtColor(ColorConversionCodes.RGBA2GRAY))
            using (Mat clipBin = clipGray.Threshold(100, 255, ThresholdTypes.Binary))
            {
                analyzer.CvImShow("clipBin", clipBin);
                //画面がフェードアウトしてるかどうか
                if (clipBin.Mean()[0] >= 2)
                {
                    //階層を探しに行く
                    if (status.CurrentFadeState == ScanStatus.FadeState.FADE_OUT)
                    {
                        ScanResult rst = AnalyzeFloorInfo(analyzer, status.GetScanImageTarget());
                        status.StopFadeOut(rst, mode);
                        // A read of 0 or -1 leaves the last known floor number in place.
                        if (rst.FloorNumber > 0)
                        {
                            status.CurrentFloorNo = rst.FloorNumber;
                        }
                        //階層名と階層数から処理を判定する
                        var chk = status.CheckProgress(rst, true);
                        rst.Dungeon = chk.dungeon;
                        rst.Progress = chk.progress;

                        // On the final floor the status text waits for the clear; on any other
                        // floor it waits for the next fade.
                        if (rst.Progress == ScanStatus.DungeonProgress.FINAL_FLOOR)
                        {
                            analyzer.SetText("クリア待ち");
                        }
                        else
                        {
                            analyzer.SetText("暗転待ち");
                        }

                        return rst;
                    }
                }
                else
                {
                    analyzer.SetText("暗転解析中");
                    // Every dark frame is buffered, and Clone makes deep copies, so the buffered
                    // images share no pixel data with the input frame.
                    status.StartFadeOut(mode);
                    status.AddBufferdImageList(new ScanStatus.InputImage()
                    {
                        OriginalImage = orgMat.Clone(),
                        BinaryImage = binMat.Clone()
                    });
                }
            }
            return new ScanResult() ;
        }
        /// <summary>
        /// Any exception becomes an empty ScanResult, including the one GetFloorRects throws for
        /// more than three groups.
        /// </summary>
        public virtual ScanResult AnalyzeFloorInfo(FloorInfoAnalyzer analyzer, ScanStatus.InputImage inputImage)
        {
            var status = analyzer.CurrentStatus;
            var setting = analyzer.AreaSetting;
            try
            {
                var orgMat = inputImage.OriginalImage;
                var binMat = inputImage.BinaryImage;
                // In DOCK mode the banner band starts a quarter of the way down and is a fifth of
                // the height tall, e.g. rows 270 to 485 of a 1080-row frame.
                var roiRectArea = setting.CurrentStatus == ScanAreaSetting.Status.DOCK ? new Rect(0, orgMat.Height / 4, orgMat.Width, orgMat.Height / 5) : setting.FloorInfoRect;
                using (var roiMat = orgMat.CloneEx(roiRectArea))
                using (var roiBinMat = binMat.CloneEx(roiRectArea))
                {
                    var areas = this.GetFloorRects(roiBinMat, roiMat, analyzer);
                    var no = this.AnalizeFloorNo(roiBinMat, roiMat, areas.floorNumberRects, analyzer);
                    var rsf = this.AnalyzeFloorName(roiBinMat, roiMat, areas.floorNameRects, analyzer);
                    var rst = rsf.floorName;
                    var rrect = rsf.rsltRect;

                    analyzer.CvImShow("binMat", roiBinMat);
                    analyzer.CvImShow("orgMat", roiMat);
                    // Shifts the name box back to full-frame coordinates, e.g. Left 40 inside an
                    // ROI starting at x 100 becomes 140.
                    rrect.Left += roiRectArea.Left;
                    rrect.Top += roiRectArea.Top;
                    return new ScanResult(status.CurrentDungeon,no, rst, status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress) { FloorNameRect = rrect};
                }
            }
            catch (Exception)
            {
                return new ScanResult();
            }
        }

        /// <summary>
        /// True once any template scores at least 0.5 in messageRect; Any stops at the first hit,
        /// and an empty list gives false.
        /// </summary>
        public bool AnalyzeConvesationMessage(FloorInfoAnalyzer analyzer,ScanStatus.InputImage inputImage,List<MessageTemplate> messages,Rect messageRect)
        {
            var status = analyzer.CurrentStatus;
            var mode = analyzer.CurrentScanMode;
            using (var clipMat = inputImage.OriginalImage.CloneEx(messageRect))
            using (var clipGray = clipMat.CvtColor(ColorConversionCodes.RGBA2GRAY, 0))
            using (var clipBinMat = clipGray.Threshold(analyzer.ThresholdValue, 255, analyzer.ThresholdType))
            {
                analyzer.CvImShow("searchMat", clipMat);
                analyzer.CvImShow("searchBinMat", clipBinMat);
                var acceptValue = 0.5; //一致判定値 
                using (var targetMat = clipBinMat.CvtColor(ColorConversionCodes.GRAY2BGR))
                {
                    return messages.Any(tmp =>
                    {
                        using (Bitmap bmp = analyzer.GetTemplate(targetMat.Width, targetMat.Height, tmp.Image))
                        using (var template = BitmapConverter.ToMat(bmp))
                        using (var target = targetMat.Clone())
                        {
                            analyzer.CvImShow("targetMat", targetMat);
                            analyzer.CvImShow("scaledTmpBmp", template);
                            return analyzer.MatchTemplate(target, template).maxVal >= acceptValue;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Expects a single-channel crop. Clears every Hit, scores each digit, and returns the No
        /// of the best score above 0.15, marking only that entry as hit. Example: scores 0.12 for 3
        /// and 0.40 for 8 give 8; if no score is above 0.15, the result is -1.
        /// </summary>
        public int MatchTemplateFloorNo(FloorInfoAnalyzer analyzer,Mat targetMat)
        {
            using (var targetMatGray = targetMat.CvtColor(ColorConversionCodes.GRAY2BGR))
            {
                this.TEMPLATE_LIST.ForEach(tmp => {
                    tmp.Hit = false;
                    using (Bitmap bmp = analyzer.GetTemplate(targetMat.Width, targetMat.Height, tmp.TemplateImage))
                    using (var template = BitmapConverter.ToMat(bmp))
                    using (var target = targetMatGray.Clone())
                    {
                        var matchResult = analyzer.MatchTemplate(target, template);
                        tmp.ResultVal = matchResult.maxVal;
                        
                    }
                });
            };
            var t = TEMPLATE_LIST.OrderByDescending(tmp => tmp.ResultVal).FirstOrDefault(tmp => tmp.ResultVal > 0.15);
            if(t != null)
            {
                t.Hit = true;
                return t.No;
            }
            return -1;
        }

        /// <summary>
        /// Same scheme as MatchTemplateFloorNo, with a 0.5 cutoff and an empty string when nothing
        /// passes. The Select is lazy, so scoring happens when OrderByDescending enumerates it,
        /// still inside the using block.
        /// </summary>
        public string MatchTemplateFloorName(FloorInfoAnalyzer analyzer, Mat targetMat,List<FloorNameTemplate> floorTemplates)
        {
            using (var targetMatGray = targetMat.CvtColor(ColorConversionCodes.GRAY2BGR))
            {
                var sel = floorTemplates.Select(tmp => {
                    tmp.Hit = false;
                    using (Bitmap bmp = analyzer.GetTemplate(targetMat.Width, targetMat.Height, tmp.TemplateImage))
                    using (var template = BitmapConverter.ToMat(bmp))
                    using (var target = targetMatGray.Clone())
                    {
                        var matchResult = analyzer.MatchTemplate(target, template);
                        tmp.ResultVal = matchResult.maxVal;
                        return new { ResultVal=tmp.ResultVal, tmp= tmp };

                    }
                });
                var t = sel.OrderByDescending(tup => tup.ResultVal).FirstOrDefault(tup => tup.ResultVal > 0.5);
                if (t!=null)
                {
                    t.tmp.Hit = true;
                    return t.tmp.Name;
                }
                return "";
            }
        }

        /// <summary>
        /// Groups the contour boxes left to right. A box opens a new group when its Left lies at
        /// least 2.5% of the width past the rightmost edge so far, while the span covered is at
        /// most 30% of the width. mapLT and mapRB are never reset, so the span is measured from the
        /// first box.
        /// </summary>
        protected (List<Rect> floorNumberRects,List<Rect> floorNameRects) GetFloorRects(Mat binMat,Mat orgMat,FloorInfoAnalyzer analyzer)
        {
            var cnts = binMat.FindContoursAsMat(analyzer.RetrievalMode, analyzer.ContApproMode);
            var splitWidth = binMat.Width * 0.025;
            var mapMinWidth = binMat.Width * 0.3;
            var mapLT = new OpenCvSharp.Point(binMat.Width, binMat.Height);
            var mapRB = new OpenCvSharp.Point(0, 0);
            var rectsList = new List<List<Rect>>();
            rectsList.Add(new List<Rect>());
            var currentRects = rectsList.Last();
            // Example with width 400 (gap 10, span limit 120): boxes 5–25 and 30–50 stay together
            // (gap 5), while a box at 70 opens a group (gap 20, span 45).
            cnts.Select(c => c.BoundingRect()).OrderBy(rect => rect.Left).ToList().ForEach(rect =>
            {
                var diff = rect.Left - mapRB.X;
                if (mapRB.X > 0 && diff >= splitWidth && mapRB.X - mapLT.X <= mapMinWidth)
                {
                    currentRects = new List<Rect>();
                    rectsList.Add(currentRects);
                }
                currentRects.Add(rect);
                var r = rect.Left + rect.Width;
                mapLT.X = mapLT.X < rect.Left ? mapLT.X : rect.Left;
                mapRB.X = mapRB.X > r ? mapRB.X : r;
                Cv2.Rectangle(orgMat, rect, Scalar.Yellow);
            });
            foreach (var c in cnts) c.Dispose();
            var rst = (floorNumberRects: new List<Rect>(), floorNameRects: new List<Rect>());
            // One group is read as the name only. Two are number then name. Three merge the first
            // two as number boxes, with the third as the name. With no contours, both lists stay
            // empty.
            switch (rectsList.Count)
            {
                case 1:
                    rst.floorNameRects = rectsList[0];
                    break;
                case 2:
                    rst.floorNumberRects = rectsList[0];
                    rst.floorNameRects = rectsList[1];
                    break;
                case 3:
                    rectsList[0].AddRange(rectsList[1]);
                    rst.floorNumberRects = rectsList[0];
                    rst.floorNameRects = rectsList[2];
                    break;
                default:
                    throw new Exception("想定外");
            }
            return rst;
        }

        /// <summary>
        /// Keeps boxes 1% to 7% of the width wide and at least 45% of the height tall, e.g. 4–28 px
        /// by 36–80 px in a 400 x 80 ROI.
        /// </summary>
        protected int AnalizeFloorNo(Mat binMat,Mat orgMat,List<Rect> floorNumberRects,FloorInfoAnalyzer analyzer)
        {
            int rst = -1;
            if (floorNumberRects.Count <= 0)
            {
                return rst;
            }
            var minWidth = binMat.Width * 0.01;
            var maxWidth = binMat.Width * 0.07;
            var minHeight = binMat.Height * 0.45;
            var maxHeight = binMat.Height;
            var candidate = floorNumberRects.Where(rect =>
            {
                return minHeight <= rect.Height && rect.Height <= maxHeight && minWidth <= rect.Width && rect.Width <= maxWidth;
            }).ToList();
            List<Rect> noRects = new List<Rect>();
            // Candidates keep left-to-right order, so the first is the tens digit. A second digit
            // is taken only if the two heights differ by at most 10 px.
            if (candidate.Count() >= 2)
            {
                var no1 = candidate[0];
                var no2 = candidate[1];
                var heightHi = Math.Abs(no1.Height - no2.Height);
                if (heightHi <= 10)
                {
                    noRects.Add(no1);
                    noRects.Add(no2);
                }
                else
                {
                    noRects.Add(no1);
                }
            }
            else if (candidate.Count == 1)
            {
                noRects.Add(candidate[0]);
            }
            noRects.ForEach(rect => Cv2.Rectangle(orgMat, rect, Scalar.Red));
            analyzer.CvImShow("orgMat", orgMat);
            var i1 = 0;
            var i2 = 0;
            var marg = 0;
            if (noRects.Count() >= 2)
            {
                using (var no1Mat = binMat.CloneEx(new Rect(noRects[0].Left - marg, noRects[0].Top - marg, noRects[0].Width + marg * 2, noRects[0].Height + marg * 2)))
                using (var no2Mat = binMat.CloneEx(new Rect(noRects[1].Left - marg, noRects[1].Top - marg, noRects[1].Width + marg * 2, noRects[1].Height + marg * 2)))
                {
                    // Tens are scaled before the check, so a failed read (-10) or a leading 0 both
                    // give -1; reads 1 and 2 give 12.
                    i1 = this.MatchTemplateFloorNo(analyzer, no1Mat) * 10;
                    i2 = this.MatchTemplateFloorNo(analyzer, no2Mat);
                    if (i1 >= 1 && i2 >= 0)
                    {
                        rst = i1 + i2;
                    }
                    else
                    {
                        rst = -1;
                    }
                }
            }
            else if (noRects.Count() > 0)
            {
                // A lone digit is returned as matched, so a failed match gives -1.
                using (var no2Mat = binMat.CloneEx(new Rect(noRects[0].Left - marg, noRects[0].Top - marg, noRects[0].Width + marg * 2, noRects[0].Height + marg * 2)))
                {
                    i2 = this.MatchTemplateFloorNo(analyzer, no2Mat);
                    rst = i2;
                }
            }
            return rst;
        }

        /// <summary>
        /// Reads the name from the union of all name boxes; with no boxes it returns an empty name
        /// and an empty rectangle.
        /// </summary>
        protected (string floorName,Rect rsltRect) AnalyzeFloorName(Mat binMat,Mat orgMat,List<Rect> floorNameRects,FloorInfoAnalyzer analyzer)
        {
            //レクト周辺を切り抜いて1行にまとめた画像を得る
            string floorName = "";
            Rect rsltRect = new Rect();
            if (floorNameRects.Count <= 0)
            {
                return (floorName,rsltRect);
            }
            var l = floorNameRects.Min(rect => rect.Left);
            var t = floorNameRects.Min(rect => rect.Top);
            var r = floorNameRects.Max(rect => rect.Right);
            var b = floorNameRects.Max(rect => rect.Bottom);
            // Example: boxes (10,5,20,30) and (40,8,15,25) give l 10, t 5, r 55, b 35, so the
            // rectangle is (10, 5, 46, 31).
            rsltRect = new Rect(l, t, r - l + 1, b - t + 1);
            var clipped = binMat.CloneEx(rsltRect);
            floorName = this.MatchTemplateFloorName(analyzer, clipped, FloorNameTemplates);
            clipped.Dispose();
            Cv2.Rectangle(orgMat, rsltRect, Scalar.Green);
            return (floorName, rsltRect);
        }
    }
}
