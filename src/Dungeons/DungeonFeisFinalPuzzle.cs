/*
 * Detects the clear of this dungeon from the banner alone. AnalyzeFinalFloor runs the normal fade
 * and banner reading. When the name read equals the main template's name, it marks the run
 * complete.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Properties;
using OpenCvSharp;

namespace MyTestOpenCV3.Dungeons
{
    class DungeonFeisFinalPuzzle : DungeonBase
    {
        public DungeonFeisFinalPuzzle() : base(new FloorNameTemplate(Resources.fei, "フェイの最終問題"), new DungeonSectorFeisFinalPuzzle())
        {
            
        }
        public override ScanResult AnalyzeFinalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input)
        {
            var status = analyzer.CurrentStatus;

            var rst = this.AnalyzeNomalFloor(analyzer, input);

            //最終階名だった場合はここでクリアを登録する
            if (rst.FloorName == this.MainTemplate.Name)
            {
                status.CurrentDungeonProgress = ScanStatus.DungeonProgress.COMPLETE;
                // Unlike the dialogue-based dungeons, the timer is stopped with the result's
                // ExcludedTime.
                status.TimerStop(rst.ExcludedTime);
                // The clear is reported on the last floor.
                return new ScanResult(status.CurrentDungeon, DungeonSectorFeisFinalPuzzle.FLOOR_COUNT, "クリア", status.TimerElapsed(), status.CurrentFrameNo, status.TimeStartFrameNo, status.FrameCountElapsed(), status.CurrentDungeonProgress);
            }
            return rst;
        }
    }
}
