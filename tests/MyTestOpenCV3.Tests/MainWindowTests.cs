using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameStandIn;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.UI.Forms;
using MyTestOpenCV3.Utils;
using Xunit;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these windows never share the
    /// display with those of other tests in it.
    /// </summary>
    [Collection("X display")]
    public class MainWindowTests : FormTestBase
    {
        [Fact]
        public void Start_ShowsTabsMatchRatesSectorBarAndSettings_AndClosingKeepsTheWindowSize()
        {
            // Set before the form is built so that loading it reads them.
            var config = ConfigModel.Get();
            config.UserName = "テスト風来人";
            config.UseLegacyCapture = true;
            config.MainWindowWidth = 320;
            config.MainWindowHeight = 480;

            var form = new SimpleModeForm();
            form.Show();
            Pump(0.3);

            Assert.Equal(new[] { "解析エリア設定", "スキャン状況", "その他設定" },
                Field<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
            // The trailing spaces on two entries are in the items themselves and must match
            // exactly.
            Assert.Equal(new[] { "60% 以上 ", "50% 以上 ", "40% 以上 (非推奨)" },
                Field<ComboBox>(form, "comboBoxMatchRate").Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(24, Field<TableLayoutPanel>(form, "tableLayoutPanelSectors").Controls.OfType<PictureBox>().Count());
            Assert.Equal("テスト風来人", Field<TextBox>(form, "textBoxName").Text);
            Assert.True(Field<ToolStripMenuItem>(form, "tsMenuItemLegacy").Checked);
            Assert.Equal(new Size(320, 480), form.Size);

            // A channel URL typed a key at a time stays; one that is no channel URL is cleared as the box is left.
            Field<TabControl>(form, "tabControl1").SelectedIndex = 2;
            // Turned on first, the same as a user would before filling in the channel box.
            Field<CheckBox>(form, "checkBoxSendServer").Checked = true;
            var channel = Field<TextBox>(form, "textBoxChannnelUrl");
            channel.Focus();
            // One character at a time, as typing; the check runs only when focus leaves the box on
            // the next line.
            foreach (var key in "no-url") channel.AppendText(key.ToString());
            Field<TextBox>(form, "textBoxName").Focus();
            Assert.Equal("", channel.Text);
            channel.Focus();
            foreach (var key in "https://www.twitch.tv/standin") channel.AppendText(key.ToString());
            // Answers any message box the save opens with No; disposing the timer at the end of
            // the block stops it.
            using (AnswerMessageBoxes(new List<string>()))
            {
                Field<Button>(form, "btnSaveUserInfo").PerformClick();
            }

            // Resize after opening and read the splitter before closing, so the assertions check
            // what closing writes.
            form.Size = new Size(340, 500);
            var splitter = Field<SplitContainer>(form, "splitContainer1").SplitterDistance;
            form.Close();
            // Closing completes through the message loop; this waits up to 10 s for disposal
            // before reading the file.
            Pump(10, () => form.IsDisposed);

            // The saved config is the one next to the assembly, not in WorkDir.
            var saved = JsonUtil.LoadJson<ConfigModel>(Path.Combine(Path.GetDirectoryName(typeof(ConfigModel).Assembly.Location), "config.json"));
            Assert.Equal((340, 500, splitter), (saved.MainWindowWidth, saved.MainWindowHeight, saved.SplitterDistance));
            Assert.Equal("https://www.twitch.tv/standin", saved.ChannelUrl);
        }

        [Fact]
        public void SelectingTheDiaryMenu_SetsTheScanArea_AndTheScanReadsTheFloorsTheGameShows()
        {
            var game = new GameScreenWindow(new Point(600, 80));
            game.Show();
            game.ShowScreen(GameScreens.DiaryMenu("has_empty"));
            var form = new SimpleModeForm();
            form.Show();
            Pump(0.3);

            // The drag covers the whole game window; the form finds the menu in it and narrows the
            // scan area to the rectangle asserted below.
            SelectOnScreenWhenAsked(new Rectangle(game.Location, game.ClientSize));
            Field<Button>(form, "btnFunction").PerformClick();

            Assert.Equal("メニュー解析成功\n自動計測開始する", Field<Button>(form, "btnFunction").Text);
            Assert.StartsWith("現在 9", Field<Label>(form, "lbInitialMatchRate").Text);
            Assert.Equal(new Rectangle(17, 4, 543, 412), Field<ScanAreaInfo>(form, "TargetScanAreaInfo").Rect);
            Assert.Equal(ScanAreaSetting.Status.AUTO_SET, Field<FloorInfoAnalyzer>(form, "FloorAnalyzer").AreaSetting.CurrentStatus);

            // The second click starts the automatic scan that the button text above offers.
            Field<Button>(form, "btnFunction").PerformClick();
            var grid = Field<DataGridView>(form, "floorDataGrid");
            foreach (var floor in new[] { 1, 2 })
            {
                // Each floor is a fully darkened screen, then the floor banner, then the map; the
                // pumps give the scan timer time to see each one.
                game.ShowScreen(GameScreens.Darken(GameScreens.Map("渓谷の宿場", 1), 0));
                Pump(0.3);
                game.ShowScreen(GameScreens.Banner(floor, "食神のほこら"));
                Pump(0.5);
                game.ShowScreen(GameScreens.Map($"{floor}F  Lv1  HP 15/15  0G", floor));
                Pump(0.4);
            }

            Assert.Equal(new object[] { 1, 2 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // "--:--" is the placeholder for a time not yet set.
            Assert.NotEqual("--:--", grid.Rows[0].Cells[1].Value);
            Assert.Equal("食神のほこら 2F", Field<Label>(form, "currentDungeonText").Text);
            Assert.Equal("暗転待ち", Field<Label>(form, "scanStatusText").Text);
            form.Close();
            game.Close();
            Pump(0.3);
        }

        [Fact]
        public void ARowsTotalPastAnHour_ShowsTheHour_WhenTheNextFloorSetsIt()
        {
            var form = new SimpleModeForm();
            form.Show();
            Pump(0.3);
            var analyzer = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer");
            var tickState = Field<TickScanState>(form, "TickState");
            analyzer.CurrentStatus.CurrentDungeon = ScanStatus.Dungeon.SYOKU;
            // 1F starts at 59:00 and 2F at 61.5 min; row 0's total is filled in when 2F arrives,
            // as 1:01:30.00, with the hour shown.
            analyzer.EvalResult(tickState, new ScanResult(ScanStatus.Dungeon.SYOKU, 1, "食神のほこら", System.TimeSpan.FromMinutes(59), 0, 0, 0, ScanStatus.DungeonProgress.STARTED));
            analyzer.EvalResult(tickState, new ScanResult(ScanStatus.Dungeon.SYOKU, 2, "食神のほこら", System.TimeSpan.FromMinutes(61.5), 0, 0, 0, ScanStatus.DungeonProgress.STARTED));

            Assert.Equal("1:01:30.00", Field<DataGridView>(form, "floorDataGrid").Rows[0].Cells[2].Value);
            form.Dispose();
        }

        [Fact]
        public void ForcedStart_OfARunTheScanJoinedAfter2F_ReadsItAsTheChosenDungeon_AndSavesItsClear()
        {
            var form = new SimpleModeForm();
            form.Show();
            Pump(0.3);
            var player = new StandInPlayer(Field<FloorInfoAnalyzer>(form, "FloorAnalyzer"), Field<TickScanState>(form, "TickState"));

            // Forces the start of a テーブルマウンテン run instead of waiting for the scan to read the
            // dungeon.
            Field<ToolStripMenuItem>(form, "tsItemTM").PerformClick();
            // From the fade into 3F: the inn and floors 1-2 went by before the scan started.
            player.Play(StandInPlayer.Scenes("tm", 30, 3).Skip(3));

            // The run is saved at its clear; the return to the inn after it clears the rows.
            var saved = JsonUtil.LoadJson<RecordListForm.RecordSummary>("records/summary.json").records.Single();
            var rows = JsonUtil.LoadJson<TARecord>("records/" + saved.filename).ScanList;
            Assert.All(rows, r => Assert.Equal(ScanStatus.Dungeon.TM, r.Dungeon));
            // The forced start gives a 1F row, and the next row is the 3F the scan saw; 2F went by
            // before the scan started and has no row.
            Assert.Equal(new[] { 1, 3 }, rows.Take(2).Select(r => r.FloorNumber));
            Assert.Equal((ScanStatus.DungeonProgress.COMPLETE, 30), (rows.Last().Progress, rows.Last().FloorNumber));
            // The only clear saved so far, so it is marked BEST.
            Assert.Equal(("テーブルマウンテン", ScanStatus.DungeonProgress.BEST), (saved.dungeon, saved.progress));
            // Before its scan timer captures an area no one selected here.
            form.Dispose();
        }
    }
}
