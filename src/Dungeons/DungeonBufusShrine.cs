/*
 * Finishes a run of this dungeon when a dialogue template shows up in MessageNaokiRect on the
 * final floor. The constructor hands its floor-name template and sector to DungeonBase.
 * AnalyzeFinalFloor checks the dialogue only on lit frames outside a fade-out and passes every
 * other frame to AnalyzeNomalFloor.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Properties;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Collections.Generic;
using System.Drawing;

namespace MyTestOpenCV3.Dungeons
{
    class DungeonBufusShrine : DungeonBase
    {
        public readonly List<MessageTemplate> NAOKI_MSG_TEMPLATE_LIST = new List<MessageTemplate>()
        {
            new MessageTemplate(){ MessageName = "ナオキ「",Image = Resources.naoki_msg_03}
        };

        public DungeonBufusShrine():base(new FloorNameTemplate(Resources.syoku, "食神のほこら"),new DungeonSectorBufusShrine())
        {
            this.FloorNameTemplates.Add(this.MainTemplate);
        }
        public override ScanResult AnalyzeFinalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input)
        {
            var status = analyzer.CurrentStatus;
            var setting = analyzer.AreaSetting;

            using (var clipMat = input.OriginalImage.CloneEx(setting.FadeCheckRect))
            using (var clipGray = clipMat.CvtColor(ColorConversionCodes.RGBA2GRAY))
            using (var clipBinMat = clipGray.Threshold(100, 255, ThresholdTypes.Binary))
            {
                var clipMean = clipBinMat.Mean();
                // A mean of exactly 2 goes to AnalyzeNomalFloor, which counts it as lit.
                if (clipMean[0] > 2 && status.CurrentFadeState != ScanStatus.FadeState.FADE_OUT)
                {
                    // A match marks the run COMPLETE and stops the timer before building the
                    // result, so TimerElapsed gives the stopped time. Until then, each lit frame
                    // reports floor -1 with a waiting text.
                    if (AnalyzeConvesationMessage(analyzer, input, NAOKI_MSG_TEMPLATE_LIST, setting.MessageNaokiRect))
                    {
                        status.CurrentDungeonProgress = ScanStatus.DungeonProgress.COMPLETE;
                        status.TimerStop();
                        return new ScanResult(status.CurrentDungeon, status.CurrentFloorNo, "クリア", status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress);
                    }
                    else
                    {
                        return new ScanResult(status.CurrentDungeon, -1, "ナオキ待ち", status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress);
                    }
                }
                else
                {
                    return AnalyzeNomalFloor(analyzer, input);
                }
            }
        }
    }
}
