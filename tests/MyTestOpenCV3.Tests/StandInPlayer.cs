using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GameStandIn;
using MyTestOpenCV3.Analyzer;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// Joins the analyzer as the main window does (menu found, areas set, TickScan on each capture)
    /// and plays a stand-in run through it at 10 captures a second.
    /// </summary>
    public class StandInPlayer
    {
        public readonly FloorInfoAnalyzer Analyzer;
        public readonly TickScanState TickState;
        public readonly List<ScanResult> Rows = new List<ScanResult>();
        public readonly List<(TimeSpan? time, ScanResult last)> Saves = new List<(TimeSpan?, ScanResult)>();

        /// <summary>Plays into an analyzer and scan state that a form has joined.</summary>
        public StandInPlayer(FloorInfoAnalyzer analyzer, TickScanState tickState, string menu = "new")
        {
            Analyzer = analyzer;
            TickState = tickState;
            using (var screen = GameScreens.DiaryMenu(menu))
            {
                var found = new MenuAnalyzer(96, 96).MatchTemplate(screen);
                TickState.TargetArea.Rect = Analyzer.LoadScanSetting(found.Template.Name, found.Rect, new Rectangle(0, 0, screen.Width, screen.Height));
                Analyzer.AreaSetting.CurrentStatus = ScanAreaSetting.Status.AUTO_SET;
            }
        }

        public StandInPlayer(string menu = "new") : this(new FloorInfoAnalyzer(96, 96), new TickScanState(), menu)
        {
            var grid = new DataGridView();
            grid.Columns.Add("Floor", "F");
            grid.Columns.Add("Time", "区間");
            grid.Columns.Add("TotalTime", "総タイム");
            TickState.DataGridView = grid;
            TickState.SaveAction = time => Saves.Add((time, TickState.GetRow(TickState.CountRow() - 1).Src));
            TickState.ForceResetSwitch = enable => { };
            TickState.SendProgresAction = (row, sector) => { if (row != null) Rows.Add(row.Src); };
        }

        /// <summary>
        /// The run's scenes after the diary menu; floors numbered below fromFloor are left out.
        /// </summary>
        public static IEnumerable<Scene> Scenes(string dungeon, int floors, int fromFloor = 1)
        {
            return GameRun.Build(dungeon, floors).Skip(1).Where(scene =>
            {
                var m = Regex.Match(scene.Name, @"^(banner|map) (\d+)");
                return !m.Success || m.Groups[2].Value == "0" || int.Parse(m.Groups[2].Value) >= fromFloor;
            });
        }

        public void Play(IEnumerable<Scene> scenes)
        {
            foreach (var scene in scenes)
            {
                for (double t = 0; t < scene.Seconds; t += 0.1)
                {
                    using (var frame = scene.Frame(t))
                    using (var capture = frame.Clone(TickState.TargetArea.Rect, frame.PixelFormat))
                    {
                        Analyzer.TickScan(TickState, capture);
                    }
                }
            }
        }
    }
}
