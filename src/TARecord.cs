/*
 * Plain data for one saved run: its scan results, dungeon, how far the run got and its clear time.
 */
using System;
using System.Collections.Generic;

namespace MyTestOpenCV3
{
    /// <summary>
    /// 1回分の攻略記録（records/rec_N.json）
    /// </summary>
    public class TARecord
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public List<ScanResult> ScanList { get; set; } = new List<ScanResult>();
        public ScanStatus.Dungeon Dungeon { get; set; }
        public ScanStatus.DungeonProgress Progress { get; set; }
        public TimeSpan Cleartime { get; set; }
    }
}
