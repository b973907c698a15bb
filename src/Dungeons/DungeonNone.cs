/*
 * A dungeon with no final-floor logic. The constructor registers several floor-name templates,
 * including the main ones of the other shown dungeons, so name matching can recognize any of them.
 * AnalyzeFinalFloor always returns an empty ScanResult.
 */
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Extentions;
using MyTestOpenCV3.Properties;
using OpenCvSharp;

namespace MyTestOpenCV3.Dungeons
{
    class DungeonNone : DungeonBase
    {
        public DungeonNone () : base (new FloorNameTemplate(Resources.keikoku, "渓谷の宿場"), new DungeonSectorNone())
        {
            this.FloorNameTemplates.Add(new FloorNameTemplate(Resources.fei, "フェイの最終問題"));
            this.FloorNameTemplates.Add(new FloorNameTemplate(Resources.kakejiku, "掛軸裏の洞窟"));
            this.FloorNameTemplates.Add(new FloorNameTemplate(Resources.suginami, "杉並の旧街道"));
            this.FloorNameTemplates.Add(new FloorNameTemplate(Resources.syoku, "食神のほこら"));
        }

        public override ScanResult AnalyzeFinalFloor(FloorInfoAnalyzer analyzer, ScanStatus.InputImage input)
        {
            return new ScanResult();
        }
    }
}
