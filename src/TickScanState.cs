/*
 * Holds the state of one running scan and turns each scanned floor result into timed, color-coded
 * splits. Rows arrive through AddRow in time order. Each new row closes the previous row's
 * segment, and when the floor crosses into a later mini-sector or sector, that split is also
 * closed on the previous row and the new row becomes the split's start. The split start results,
 * the current mini-sector and the row list are shared by AddRow, the
 * SetSectorResult/SetMiniSectorResult helpers and the rate methods, and SetDungeon and ClearRows
 * reset them. Progress goes out through the SectorProgressAction and SendProgresAction callbacks
 * and, when a grid collection is attached, is mirrored into a DataGridView on its UI thread.
 */
using MyTestOpenCV3.Dungeons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MyTestOpenCV3
{
    public class TickScanState
    {
        public const int MAX_ELAPSED_MILL_COUNT = 20;
        public List<double> ElapsedMillList = new List<double>();
        public ScanAreaInfo TargetArea = new ScanAreaInfo();
        /// <summary>
        /// 停止, 停止中のスキャン間隔
        /// </summary>
        public enum Interval
        {
            STOP = 0,
            LOW = 1,
            HIGH = 2,
        }

        public Interval interval;
        public ScanStatus.DungeonProgress Progress;
        public bool Working;
        public string ScanStatusText = "";
        public double ScanAverage;
        public double LastFloorHitTime;
        public int CurrentFloorNumber;
        public ScanStatus.Dungeon CurrentDungeon;

        /// <summary>
        /// Every row passed to AddRow, in arrival order; the rate methods read its tail, and
        /// ClearRows empties it.
        /// </summary>
        private List<ScanResultRow> scanResultRows = new List<ScanResultRow>();
        /// <summary>
        /// 塔の切り分け開始時の開始結果
        /// </summary>
        public ScanResult sectorStartResult;
        /// <summary>
        /// ミニ塔の切り分け開始時の開始結果
        /// </summary>
        public ScanResult miniSectorStartResult;
        /// <summary>
        /// スキャンしてきた現在の塔
        /// </summary>
        public DungeonSectorBase CurrentDungeonSector;
        /// <summary>
        /// スキャンしてきた現在のミニ塔
        /// </summary>
        public DungeonSectorBase.MiniSector CurrentMiniSector { get; set; }

        /// <summary>
        /// Switches to a new dungeon and forgets the current mini-sector and both split start
        /// results, so the next AddRow treats its row as the first mini-sector and the start of a
        /// sector.
        /// </summary>
        public void SetDungeon(ScanStatus.Dungeon dungeon, DungeonSectorBase sector)
        {
            CurrentDungeon = dungeon;
            CurrentDungeonSector = sector;
            CurrentMiniSector = null;
            sectorStartResult = null;
            miniSectorStartResult = null;
        }

        public int videoFps;
        public Action InitAction;
        public Action<TimeSpan?> SaveAction;
        public Action<bool> ForceResetSwitch;

        /// <summary>
        /// Both progress callbacks default to empty lambdas, so AddRow can call them without a null
        /// check when nobody has subscribed.
        /// </summary>
        public Action<ScanResultRow, DungeonSectorBase> SendProgresAction = (row, sectorBase) => { };
        public Action<DungeonSectorBase.MiniSector, DungeonSectorBase.SectorColor, DungeonSectorBase.SectorColor, DungeonSectorBase.MiniSector> SectorProgressAction = (miniSector, msColor, sColor, nextSector) => { };
        public DataGridView DataGridView;
        /// <summary>
        /// When set, AddRow and ClearRows also update this collection through DataGridView.Invoke,
        /// so DataGridView must be set whenever this is.
        /// </summary>
        public DataGridViewRowCollection scanResultRowsView;

        public void AddRow(ScanResultRow row, DungeonSectorBase dungeonSectorBase)
        {
            scanResultRows.Add(row);

            // The row before the one just added; its segment ends at the new row's time.
            ScanResultRow prevRow = scanResultRows.Count > 1 ? scanResultRows[scanResultRows.Count - 2] : null;
            bool prevRowNotNull = prevRow?.Src != null;
            if (prevRowNotNull)
            {
                prevRow.SetSegmentTime(row.Src.Time);
            }

            // Uses the sector layout passed by the caller only when none is already held, for
            // example when SetDungeon has not supplied one.
            if (CurrentDungeonSector == null)
            {
                CurrentDungeonSector = dungeonSectorBase;
            }

            var miniSector = CurrentDungeonSector.GetMiniSectorByFloorNumber(row.Src.FloorNumber, row.Src.FloorName);

            bool isFirstMiniSector = CurrentMiniSector == null;
            if (isFirstMiniSector)
            {
                CurrentMiniSector = miniSector;
            }

            row.Src.SectorVerionNo = (CurrentDungeonSector?.SectorVersionNo ?? 0);
            row.Src.SectorNo = (miniSector?.Sector.No ?? 0);
            // Takes the name from the mini-sector that was current before this row; on the first
            // row, that is the one just looked up.
            row.Src.SectorName = (CurrentMiniSector?.Sector.SectorName);
            row.Src.MiniSectorNo = miniSector?.No ?? 0;
            // A missing mini-sector is recorded as size 1 and number 0.
            row.Src.MiniSectorSize = miniSector?.Size ?? 1;
            row.Src.AllSectorNo = (miniSector?.AllNo ?? 0);

            //次のフロアに移ったか
            if (isFirstMiniSector || CurrentMiniSector?.AllNo < miniSector?.AllNo)
            {
                // Reached on the first mini-sector or when AllNo grew (3 to 4 yes, 4 to 4 no; a
                // null on either side compares false). The previous row is the last floor of the
                // outgoing mini-sector, so it gets the split time measured from that mini-sector's
                // start.
                if (prevRowNotNull)
                {
                    prevRow.Src.MiniSectorTime = row.Src.Time - miniSectorStartResult.Time;
                    prevRow.Src.LastOfMiniSector = true;
                    prevRow.Src.MiniSectorColor = GetMiniSectorColor(CurrentMiniSector?.MyBestTime, CurrentMiniSector?.SeasonBestTtime, prevRow.Src.MiniSectorTime);
                }
                // The new row starts the next mini-sector split; this is set before the sector
                // check, so both splits can begin on the same row.
                miniSectorStartResult = row.Src;
                //階層ごとのタイム計算
                if (isFirstMiniSector || CurrentMiniSector?.Sector.No < miniSector.Sector.No)
                {
                    // Only a higher Sector.No closes the sector split, so moving between
                    // mini-sectors of one sector leaves sectorStartResult unchanged.
                    if (prevRowNotNull)
                    {
                        prevRow.Src.SectorTime = row.Src.Time - sectorStartResult.Time;
                        prevRow.Src.SectorColor = GetMiniSectorColor(CurrentMiniSector?.Sector.MyBestTime, CurrentMiniSector?.Sector.SeasonBestTtime, prevRow.Src.SectorTime);
                        prevRow.Src.LastOfSector = true;
                        prevRow.Src.SectorName = CurrentMiniSector?.Sector.SectorName;
                    }
                    sectorStartResult = row.Src;
                }

                // Reports the outgoing mini-sector, the colors just given to the previous row
                // (NONE when there is none) and the incoming mini-sector; CurrentMiniSector
                // advances only after this call.
                SectorProgressAction(CurrentMiniSector, prevRow?.Src?.MiniSectorColor ?? DungeonSectorBase.SectorColor.NONE, prevRow?.Src?.SectorColor ?? DungeonSectorBase.SectorColor.NONE, miniSector);

                CurrentMiniSector = miniSector;
            }
            else if (row.Src.Progress == ScanStatus.DungeonProgress.COMPLETE)
            {
                // A completing row with no mini-sector change closes both open splits on itself
                // rather than on the previous row, and the callback gets null as the next
                // mini-sector.
                row.Src.MiniSectorTime = row.Src.Time - miniSectorStartResult.Time;
                row.Src.SectorTime = row.Src.Time - sectorStartResult.Time;
                row.Src.LastOfMiniSector = true;
                row.Src.LastOfSector = true;
                row.Src.MiniSectorColor = GetMiniSectorColor(CurrentMiniSector.MyBestTime, CurrentMiniSector.SeasonBestTtime, row.Src.MiniSectorTime);
                row.Src.SectorColor = GetMiniSectorColor(CurrentMiniSector.Sector.MyBestTime, CurrentMiniSector.Sector.SeasonBestTtime, row.Src.SectorTime);
                SectorProgressAction(CurrentMiniSector, row.Src.MiniSectorColor, row.Src.SectorColor, null);
            }

            if (scanResultRowsView != null)
            {
                // Invoke runs the add on the grid's owning thread and waits for it, so the row is
                // in the grid before SendProgresAction fires.
                DataGridView.Invoke((MethodInvoker)delegate ()
                {
                    scanResultRowsView?.Add(row);
                });
            }
            SendProgresAction(row, CurrentDungeonSector);
        }

        /// <summary>
        /// Closes the sector split on prev as AddRow does, ending it at current's time. It needs
        /// sectorStartResult to be set, and it colors against the sector of whatever
        /// CurrentMiniSector is at call time.
        /// </summary>
        public void SetSectorResult(ScanResult prev, ScanResult current)
        {
            prev.SectorTime = (current.Time - sectorStartResult.Time);
            prev.SectorColor = GetMiniSectorColor(CurrentMiniSector?.Sector.MyBestTime, CurrentMiniSector?.Sector.SeasonBestTtime, prev.SectorTime);
            prev.LastOfSector = true;
            prev.SectorName = CurrentMiniSector?.Sector.SectorName;
        }

        /// <summary>
        /// Mini-sector counterpart of SetSectorResult, measuring from miniSectorStartResult.
        /// </summary>
        public void SetMiniSectorResult(ScanResult prev, ScanResult current)
        {
            prev.MiniSectorTime = (current.Time - miniSectorStartResult.Time);
            prev.LastOfMiniSector = true;
            prev.MiniSectorColor = GetMiniSectorColor(CurrentMiniSector?.MyBestTime, CurrentMiniSector?.SeasonBestTtime, prev.MiniSectorTime);
        }

        /// <summary>
        /// Ranks a split time against the best times, using strict comparisons so a tie falls to
        /// the next tier. With a best of 55s and a season best of 65s, 50s is UNDER_MY_BEST, 55s or
        /// 60s is UNDER_SEASON and 65s is OVER. With no personal best, any time counts as
        /// UNDER_MY_BEST. With a personal best but no season best, it counts as UNDER_SEASON. A
        /// null time gives NONE.
        /// </summary>
        private DungeonSectorBase.SectorColor GetMiniSectorColor(TimeSpan? myBestTime, TimeSpan? seasonBestTtime, TimeSpan? miniSectorTime)
        {
            if (miniSectorTime != null)
            {
                if (myBestTime != null)
                {
                    if (seasonBestTtime != null)
                    {
                        if (miniSectorTime < myBestTime)
                        {
                            return DungeonSectorBase.SectorColor.UNDER_MY_BEST;
                        }
                        else if (miniSectorTime < seasonBestTtime)
                        {
                            return DungeonSectorBase.SectorColor.UNDER_SEASON;
                        }
                        return DungeonSectorBase.SectorColor.OVER;
                    }
                    else
                    {
                        return DungeonSectorBase.SectorColor.UNDER_SEASON;
                    }
                }
                return DungeonSectorBase.SectorColor.UNDER_MY_BEST;
            }
            return DungeonSectorBase.SectorColor.NONE;
        }

        /// <summary>
        /// Drops every row and the split progress but keeps CurrentDungeonSector, so AddRow reuses
        /// that layout instead of the one passed to it.
        /// </summary>
        public void ClearRows()
        {
            scanResultRows.Clear();
            CurrentMiniSector = null;
            CurrentDungeon = ScanStatus.Dungeon.NONE;
            sectorStartResult = null;
            miniSectorStartResult = null;
            if (scanResultRowsView != null)
            {
                DataGridView.Invoke((MethodInvoker)delegate ()
                {
                    scanResultRowsView.Clear();
                });
            }
        }

        /// <summary>
        /// Floors per minute over the whole run: the last row's floor number over its time, or over
        /// the given time. Floor 30 at 10 minutes gives 3.0; no rows gives 0.
        /// </summary>
        public double FloorRate(TimeSpan? time = null)
        {
            var row = scanResultRows.LastOrDefault();
            return (row == null) ? 0 : row.Src.FloorNumber / (time ?? row.Src.Time).TotalMinutes;
        }

        /// <summary>
        /// Seconds per floor, the inverse of FloorRate: 600 seconds at floor 30 gives 20.
        /// </summary>
        public double AverageTime(TimeSpan? time = null)
        {
            var row = scanResultRows.LastOrDefault();
            return (row == null) ? 0 : (time ?? row.Src.Time).TotalSeconds / row.Src.FloorNumber;
        }

        /// <summary>
        /// Floors per minute across the last five rows, measured from the first of them; floors 10
        /// to 14 between 5:00 and 7:00 give 2.0. Returns 0 with fewer than five rows or when the
        /// span is not positive.
        /// </summary>
        public double FloorRateLast5(TimeSpan? time = null)
        {
            if (scanResultRows.Count < 5)
            {
                return 0;
            }
            else
            {
                var last5 = scanResultRows.Skip(scanResultRows.Count - 5).ToList();
                var startRow = last5.First();
                var endRow = last5.Last();
                var floorNoDiff = endRow.Src.FloorNumber - startRow.Src.FloorNumber;
                var minutes = ((time ?? endRow.Src.Time) - startRow.Src.Time).TotalMinutes;
                return minutes <= 0 ? 0 : floorNoDiff / minutes;
            }
        }

        /// <summary>
        /// Seconds per floor over the same five-row window: 120 seconds over 4 floors gives 30.
        /// </summary>
        public double AverageTimeLast5(TimeSpan? time = null)
        {
            if (scanResultRows.Count < 5)
            {
                return 0;
            }
            else
            {
                var last5 = scanResultRows.Skip(scanResultRows.Count - 5).ToList();
                var startRow = last5.First();
                var endRow = last5.Last();
                var floorNoDiff = endRow.Src.FloorNumber - startRow.Src.FloorNumber;
                var seconds = ((time ?? endRow.Src.Time) - startRow.Src.Time).TotalSeconds;
                return seconds <= 0 ? 0 : seconds / floorNoDiff;
            }
        }

        /// <summary>
        /// idx indexes the rows in arrival order, and the list throws when it is out of range.
        /// </summary>
        public ScanResultRow GetRow(int idx)
        {
            return scanResultRows[idx];
        }

        public int CountRow()
        {
            return scanResultRows.Count;
        }
    }
}
