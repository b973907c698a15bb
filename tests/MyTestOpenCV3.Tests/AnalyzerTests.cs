using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GameStandIn;
using MyTestOpenCV3.Analyzer;
using Xunit;

namespace MyTestOpenCV3.Tests
{
    public class AnalyzerTests
    {
        [Fact]
        public void MenuAnalyzer_NamesEachDiaryMenu_AndFindsNoneOnOtherScreens()
        {
            var analyzer = new MenuAnalyzer(96, 96);
            foreach (var menu in GameScreens.MenuLabels)
            {
                using (var screen = GameScreens.DiaryMenu(menu.Key))
                {
                    var result = analyzer.MatchTemplate(screen);
                    Assert.True(result.Result);
                    Assert.Equal(menu.Value, result.Template.Name);
                    // Result.Rect is an OpenCvSharp Rect, so it is rebuilt as a System.Drawing
                    // Rectangle first; as they are, the two types would never compare equal in
                    // Assert.Equal.
                    Assert.Equal(GameScreens.MenuBox, new Rectangle(result.Rect.X, result.Rect.Y, result.Rect.Width, result.Rect.Height));
                    // The templates tried before it leave the screen as it was.
                    Assert.Equal(analyzer.MatchTemplate(screen, new List<MenuTemplate> { result.Template }, 0.6).MatchRate, result.MatchRate);
                }
            }
            // These are the negative cases: a map screen and a floor banner have no diary menu on
            // them and must both come back with Result false.
            using (var map = GameScreens.Map("3F  Lv2  HP 20/20  111G", 3))
            using (var banner = GameScreens.Banner(3, "食神のほこら"))
            {
                Assert.False(analyzer.MatchTemplate(map).Result);
                Assert.False(analyzer.MatchTemplate(banner).Result);
            }
        }

        [Fact]
        public void LoadScanSetting_FromTheFoundMenu_PutsTheAreasOnTheBannerFadeAndMessage()
        {
            var player = new StandInPlayer();
            var capture = player.TickState.TargetArea.Rect;
            var setting = player.Analyzer.AreaSetting;
            // The setting's areas are measured from the capture target's corner, so OnScreen
            // shifts them by that corner: a capture at (10, 20) and an area at (5, 5, 30, 10) give
            // (15, 25, 30, 10) on screen.
            Rectangle OnScreen(OpenCvSharp.Rect r) => new Rectangle(capture.X + r.X, capture.Y + r.Y, r.Width, r.Height);

            using (var banner = GameScreens.Banner(12, "食神のほこら"))
            using (var map = GameScreens.Map("12F  Lv5  HP 35/35  444G", 12))
            {
                Assert.True(OnScreen(setting.FloorInfoRect).Contains(InkBounds(banner)));
                // Only the top 40 rows of the map are searched for bright pixels, so the fade
                // check area has to cover what is drawn there, not the whole map.
                Assert.True(OnScreen(setting.FadeCheckRect).Contains(InkBounds(map, new Rectangle(0, 0, GameScreens.Width, 40))));
            }
            Assert.Equal(GameScreens.MessageBox, OnScreen(setting.MessageRect));
            // Only the left edge of the speaker area is pinned: it must start where the message
            // text starts.
            Assert.Equal(GameScreens.MessageTextAt.X, OnScreen(setting.MessageNaokiRect).X);
            Assert.True(OnScreen(setting.NextWindowRect).Contains(GameScreens.NextBox));
            Assert.True(capture.Contains(OnScreen(setting.MessageRect)) && capture.Contains(OnScreen(setting.FloorInfoRect)));
        }

        /// <summary>Bounds of the bright pixels of a screen, within an area of it.</summary>
        static Rectangle InkBounds(Bitmap screen, Rectangle? within = null)
        {
            var area = within ?? new Rectangle(0, 0, screen.Width, screen.Height);
            int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
            // A pixel counts as ink when its red channel is above 100; the green and blue channels
            // are not read.
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (screen.GetPixel(x, y).R > 100)
                    {
                        l = System.Math.Min(l, x); t = System.Math.Min(t, y); r = System.Math.Max(r, x); b = System.Math.Max(b, y);
                    }
            // Right and bottom hold the last bright column and row, and the +1 makes them
            // exclusive, so bright pixels in columns 5 to 9 give a width of 5.
            return Rectangle.FromLTRB(l, t, r + 1, b + 1);
        }

        [Fact]
        public void TickScan_TableMountainRun_RowsInOrder_NamedAreasPinned_CompleteAtTheEnd()
        {
            var player = new StandInPlayer();
            player.Play(StandInPlayer.Scenes("tm", 30));

            var (floors, _) = GameRun.Dungeon("tm");
            // Floors with a number above 0 are expected as that number, and the others as their
            // name.
            var expected = floors.Select(f => f.number > 0 ? $"{f.number}" : f.name).ToList();
            // Rows are compared only up to the first FINAL_FLOOR row that carries a name; that row
            // and every row after it are left out here.
            var read = player.Rows.TakeWhile(r => r.Progress != ScanStatus.DungeonProgress.FINAL_FLOOR || r.FloorName == "").ToList();
            // A read row is labelled by its name, except for an empty name or 杉並の旧街道, which are
            // labelled by the floor number; so that floor must line up with a numbered entry of
            // the expected list.
            Assert.Equal(expected, read.Select(r => r.FloorName != "" && r.FloorName != "杉並の旧街道" ? r.FloorName : $"{r.FloorNumber}"));
            // Named floors still carry a floor number: 竹林の村 is read as 4 and 虹の根もと as 29.
            Assert.Equal(4, player.Rows.Single(r => r.FloorName == "竹林の村").FloorNumber);
            Assert.Equal(29, player.Rows.Single(r => r.FloorName == "虹の根もと").FloorNumber);
            Assert.All(player.Rows, r => Assert.Equal(ScanStatus.Dungeon.TM, r.Dungeon));

            var last = player.Rows.Last();
            Assert.Equal((ScanStatus.DungeonProgress.COMPLETE, 30, "クリア"), (last.Progress, last.FloorNumber, last.FloorName));
            // The finished run is saved exactly once, with a null time, while the failed run in
            // the last test is saved with a time.
            Assert.Single(player.Saves);
            Assert.Null(player.Saves[0].time);
        }

        [Theory]
        [InlineData("syoku", 25, ScanStatus.Dungeon.SYOKU)]
        [InlineData("kakejiku", 16, ScanStatus.Dungeon.KAKEJIKU)]
        [InlineData("fei", 99, ScanStatus.Dungeon.FEI)]
        public void TickScan_EachDungeonsEnd_CompletesTheRun(string dungeon, int lastFloor, ScanStatus.Dungeon expected)
        {
            var player = new StandInPlayer();
            // The run starts two floors before the last one, so syoku with 25 gives rows for 23,
            // 24 and 25 and then the クリア row, four rows in all.
            player.Play(StandInPlayer.Scenes(dungeon, lastFloor, lastFloor - 2));

            Assert.Equal(new[] { lastFloor - 2, lastFloor - 1, lastFloor }, player.Rows.Take(3).Select(r => r.FloorNumber));
            var last = player.Rows.Last();
            Assert.Equal((expected, ScanStatus.DungeonProgress.COMPLETE, "クリア"), (last.Dungeon, last.Progress, last.FloorName));
            Assert.Equal(4, player.Rows.Count);
            Assert.Single(player.Saves);
        }

        [Fact]
        public void TickScan_ReturnToTheInn_HandsTheUnfinishedRunToSaveAsFailed()
        {
            var player = new StandInPlayer();
            player.Play(StandInPlayer.Scenes("syoku", 3));

            // A three-floor syoku run that ends back at the inn gives rows for floors 1 to 3 and
            // no COMPLETE row.
            Assert.Equal(new[] { 1, 2, 3 }, player.Rows.Select(r => r.FloorNumber));
            var (time, last) = player.Saves.Single();
            Assert.Equal(ScanStatus.DungeonProgress.FAILED, last.Progress);
            Assert.Equal(3, last.FloorNumber);
            // The save's time must come after the last row's time, and once the run is handed over
            // the tick state must hold no rows.
            Assert.True(time > last.Time);
            Assert.Equal(0, player.TickState.CountRow());
        }
    }
}
