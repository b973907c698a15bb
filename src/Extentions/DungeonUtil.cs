namespace MyTestOpenCV3.Extentions
{
    public static class DungeonUtil
    {
        /// <summary>
        /// The dungeon a value stands for; a value outside the enum counts as NONE.
        /// </summary>
        public static ScanStatus.Dungeon Get(ScanStatus.Dungeon dungeon)
        {
            return System.Enum.IsDefined(typeof(ScanStatus.Dungeon), dungeon) ? dungeon : ScanStatus.Dungeon.NONE;
        }

        /// <summary>
        /// 画面表示用のダンジョン名（ScanStatus.CheckProgress の名称と同じ。NONE は 不明）
        /// </summary>
        public static string GetName(this ScanStatus.Dungeon dungeon)
        {
            switch (dungeon)
            {
                case ScanStatus.Dungeon.TM: return "テーブルマウンテン";
                case ScanStatus.Dungeon.SYOKU: return "食神のほこら";
                case ScanStatus.Dungeon.KAKEJIKU: return "掛軸裏の洞窟";
                case ScanStatus.Dungeon.FEI: return "フェイの最終問題";
                default: return "不明";
            }
        }
    }
}
