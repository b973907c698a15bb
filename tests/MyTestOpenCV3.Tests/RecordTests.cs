/*
 * Checks how runs of 食神のほこら are saved under records/ in each test's WorkDir, and how the saved
 * clears set the best times used for colouring. PlayRun hands floor reports straight to the form's
 * FloorAnalyzer with its TickState, then ends the run with a clear or a return to the inn. The
 * first test plays four runs in one window and checks the summary file, the per-run files, the
 * best record with its sector and mini-sector times, and the colours of a following run. The
 * second test closes the window after saving so a new one loads the best from disk, then checks
 * the record list and enters a saved run as the season best.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Dungeons;
using MyTestOpenCV3.UI.Forms;
using MyTestOpenCV3.Utils;
using Xunit;
using static MyTestOpenCV3.ScanStatus;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// Shares the display collection with the other window tests, so none of them run at the same
    /// time.
    /// </summary>
    [Collection("X display")]
    public class RecordTests : FormTestBase
    {
        /// <summary>
        /// Feeds a run of 食神のほこら to the main window's scan state as the analyzer reports it:
        /// a floor every given number of seconds, then a clear or a return to the inn.
        /// </summary>
        static void PlayRun(SimpleModeForm form, int[] floorSeconds, bool cleared)
        {
            // Both come from the form's private fields, so the form sees every report given here.
            var analyzer = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer");
            var tickState = Field<TickScanState>(form, "TickState");
            // As reading the banner's name sets it.
            analyzer.CurrentStatus.CurrentDungeon = Dungeon.SYOKU;
            // Reports carry the time since the run began: {10, 10, 10} gives 1F at 0 s, 2F at 10
            // s, 3F at 20 s, and a clear at 30 s.
            var time = TimeSpan.Zero;
            for (int floor = 1; floor <= floorSeconds.Length; floor++)
            {
                analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, floor, "食神のほこら", time, 0, 0, 0, DungeonProgress.STARTED));
                time += TimeSpan.FromSeconds(floorSeconds[floor - 1]);
            }
            if (cleared)
            {
                // A clear reports the last floor again, named "クリア", with COMPLETE at the total
                // time.
                analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, floorSeconds.Length, "クリア", time, 0, 0, 0, DungeonProgress.COMPLETE));
            }
            // A return to the inn, with only the time set, ends the run, and the run is then
            // saved; the pump lets the form handle work posted from that.
            analyzer.ResetKeikoku(tickState, new ScanResult { Time = time });
            Pump(0.1);
        }

        static SimpleModeForm StartForm()
        {
            var form = new SimpleModeForm();
            form.Show();
            Pump(0.2);
            return form;
        }

        [Fact]
        public void Runs_AreSaved_AndOnlyAFasterClearBecomesTheBestTheNextRunIsColouredAgainst()
        {
            var form = StartForm();
            PlayRun(form, new[] { 10, 10, 10 }, cleared: true);
            PlayRun(form, new[] { 5, 5 }, cleared: false);
            PlayRun(form, new[] { 12, 12, 12 }, cleared: true);
            PlayRun(form, new[] { 8, 9, 7 }, cleared: true);

            var summary = JsonUtil.LoadJson<RecordListForm.RecordSummary>("records/summary.json");
            // Every clear is marked BEST, even the 36 s one that is slower than the first clear's
            // 30 s; the run without a clear is GIVEUP.
            Assert.Equal(new[] { DungeonProgress.BEST, DungeonProgress.GIVEUP, DungeonProgress.BEST, DungeonProgress.BEST },
                summary.records.Select(r => r.progress).ToArray());
            // 10+10+10 = 30, 5+5 = 10, 12+12+12 = 36, 8+9+7 = 24.
            Assert.Equal(new[] { 30, 10, 36, 24 }, summary.records.Select(r => (int)r.cleartime.TotalSeconds).ToArray());
            Assert.All(summary.records, r => Assert.True(File.Exists("records/" + r.filename)));
            // The fourth run's file holds four rows: three floors and the clear.
            Assert.Equal(4, JsonUtil.LoadJson<TARecord>("records/rec_4.json").ScanList.Count);

            var shrine = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer").GetDungeonBase(Dungeon.SYOKU);
            // Only the fastest clear, 24 s, becomes the best record, although the 36 s run was
            // also marked BEST.
            Assert.Equal(TimeSpan.FromSeconds(24), shrine.MyBestRecord.Cleartime);
            var firstSector = shrine.DungeonSector.Sectors[0];
            Assert.Equal(TimeSpan.FromSeconds(24), firstSector.MyBestTime);
            // The mini-sector bests are that run's floor times.
            Assert.Equal(new[] { 8, 9, 7 }, firstSector.MiniSectors.Take(3).Select(ms => (int)ms.MyBestTime.Value.TotalSeconds));

            // The next run: 1F slower than the best (OVER), 2F faster (UNDER_MY_BEST).
            var analyzer = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer");
            var tickState = Field<TickScanState>(form, "TickState");
            // The next run: 1F takes 9 s against the best of 8 s, and 2F takes 8 s against 9 s;
            // the 3F report at 17 s closes the 2F row so it can be coloured.
            analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, 1, "食神のほこら", TimeSpan.Zero, 0, 0, 0, DungeonProgress.STARTED));
            analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, 2, "食神のほこら", TimeSpan.FromSeconds(9), 0, 0, 0, DungeonProgress.STARTED));
            analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, 3, "食神のほこら", TimeSpan.FromSeconds(17), 0, 0, 0, DungeonProgress.STARTED));
            Assert.Equal(new[] { DungeonSectorBase.SectorColor.OVER, DungeonSectorBase.SectorColor.UNDER_MY_BEST },
                new[] { tickState.GetRow(0).Src.MiniSectorColor, tickState.GetRow(1).Src.MiniSectorColor });
            form.Close();
            Pump(0.3);
        }

        [Fact]
        public void AtStart_TheFastestSavedClearIsTheBest_TheListShowsRuns_AndAnEnteredRunBecomesTheTimeToRace()
        {
            var first = StartForm();
            // The summary file exists as soon as the form starts, before any run is saved.
            Assert.True(File.Exists("records/summary.json"));
            // Clears of 30 s and 21 s, then a retired run.
            PlayRun(first, new[] { 10, 10, 10 }, cleared: true);
            PlayRun(first, new[] { 7, 7, 7 }, cleared: true);
            PlayRun(first, new[] { 9, 9 }, cleared: false);
            first.Close();
            Pump(0.3);

            var form = StartForm();
            var shrine = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer").GetDungeonBase(Dungeon.SYOKU);
            // Loaded from the saved files by the new window: the 21 s clear.
            Assert.Equal(TimeSpan.FromSeconds(21), shrine.MyBestRecord.Cleartime);
            Assert.Equal(TimeSpan.FromSeconds(21), shrine.DungeonSector.Sectors[0].MyBestTime);

            var list = Field<RecordListForm>(form, "recordListForm");
            list.Show();
            Pump(0.2);
            var runs = Field<DataGridView>(list, "recordGrid");
            // Newest first: the retired run, the 21 s clear, the 30 s clear.
            Assert.Equal(new[] { "リタイア", "クリア", "クリア" }, runs.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));
            // Choosing the oldest run shows its floors; its clear repeats 3F, so the floors read
            // 1, 2, 3, 3.
            runs.CurrentCell = runs.Rows[2].Cells[0];
            Assert.Equal(new object[] { 1, 2, 3, 3 }, Field<DataGridView>(list, "floorGrid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            list.Hide();

            var entry = new BestTimeEntryForm(Field<FloorInfoAnalyzer>(form, "FloorAnalyzer"),
                Field<RecordListForm.RecordSummary>(form, "recordSummary"), list);
            entry.Show();
            var cleared = Field<DataGridView>(entry, "recordGrid");
            // Only the two clears are offered here, not the retired run.
            Assert.Equal(2, cleared.Rows.Count);
            // The second row is the 30 s clear; entering it makes 30 s the season best for the
            // record and for the first sector.
            cleared.CurrentCell = cleared.Rows[1].Cells[0];
            Field<Button>(entry, "btnEntry").PerformClick();
            Assert.Equal(TimeSpan.FromSeconds(30), shrine.SeasonBestRecord.Cleartime);
            Assert.Equal(TimeSpan.FromSeconds(30), shrine.DungeonSector.Sectors[0].SeasonBestTtime);
            form.Close();
            Pump(0.3);
        }
    }
}
