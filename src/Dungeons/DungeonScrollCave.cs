/*
 * Finishes a run of this dungeon when a dialogue template appears in MessageGaibaraRect on the
 * final floor. It follows the same steps as DungeonBufusShrine, with its own template and region.
 * Dark frames and frames inside a fade-out go to AnalyzeNomalFloor.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Properties;
using OpenCvSharp;
using System.Collections.Generic;

namespace MyTestOpenCV3.Dungeons
{
    class DungeonScrollCave : DungeonBase
    {
        public readonly List<MessageTemplate> GAIBARA_MSG_TEMPLATE_LIST = new List<MessageTemplate>()
        {
            new MessageTemplate(){ MessageName = "ガイバラ「",Image = Resources.gaibara_msg_09}
        };

        public DungeonScrollCave() : base(new FloorNameTemplate(Resources.kakejiku, "掛軸裏の洞窟"), new DungeonSectorScrollCave())
        {
            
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
                // The dialogue is checked only when the strip is lit (mean above 2 on the 0/255
                // clip) and no fade-out is under way.
                if (clipMean[0] > 2 && status.CurrentFadeState != ScanStatus.FadeState.FADE_OUT)
                {
                    if (AnalyzeConvesationMessage(analyzer, input, GAIBARA_MSG_TEMPLATE_LIST, setting.MessageGaibaraRect))
                    {
                        // Progress and timer are updated before the result is built, so the
                        // elapsed time is the stopped time and the floor is the last one read.
                        status.CurrentDungeonProgress = ScanStatus.DungeonProgress.COMPLETE;
                        status.TimerStop();
                        return new ScanResult(status.CurrentDungeon, status.CurrentFloorNo, "クリア", status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress);
                    }
                    else
                    {
                        // Until the dialogue appears, every lit frame reports floor -1 with a
                        // waiting text.
                        return new ScanResult(status.CurrentDungeon, -1, "ガイバラ待ち", status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress) ;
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
