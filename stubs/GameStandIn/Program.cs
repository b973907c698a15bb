// Stand-in for the console game (a host program that is not here). It shows a run's screens in a
// window on the X display, or writes them to a video, or writes the placeholder templates.
//   GameStandIn.exe --dungeon tm|syoku|kakejiku|fei --floors N [--menu new|has_empty|full] [--map-seconds S]
//   GameStandIn.exe ... --video run.mp4      (30 fps, the menu shown for 2 s)
//   GameStandIn.exe --templates DIR          (label pictures for src/Resources)
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace GameStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string Arg(string name, string fallback) =>
                args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;

            if (args.Contains("--templates"))
            {
                WriteTemplates(Arg("--templates", "."));
                return 0;
            }
            var scenes = GameRun.Build(Arg("--dungeon", "syoku"), int.Parse(Arg("--floors", "3")),
                                       Arg("--menu", "new"), double.Parse(Arg("--map-seconds", "2")));
            var video = Arg("--video", null);
            if (video != null)
            {
                WriteVideo(scenes, video);
                return 0;
            }
            Application.Run(new GameWindow(scenes));
            return 0;
        }

        static void WriteVideo(System.Collections.Generic.List<Scene> scenes, string path)
        {
            const int fps = 30;
            using (var writer = new VideoWriter(path, FourCC.MP4V, fps, new OpenCvSharp.Size(GameScreens.Width, GameScreens.Height)))
            {
                foreach (var scene in scenes)
                {
                    for (int i = 0; i < (int)Math.Round(scene.Seconds * fps); i++)
                    {
                        using (var bmp = scene.Frame(i / (double)fps))
                        // The writer takes 3 channels; copies of the screens are 32-bit ARGB.
                        using (var mat = bmp.ToMat())
                        using (var bgr = mat.Channels() == 4 ? mat.CvtColor(ColorConversionCodes.BGRA2BGR) : mat.Clone())
                        {
                            writer.Write(bgr);
                        }
                    }
                }
            }
        }

        static void WriteTemplates(string dir)
        {
            Directory.CreateDirectory(dir);
            void Save(string name, Bitmap bmp)
            {
                using (bmp) bmp.Save(Path.Combine(dir, name + ".png"), ImageFormat.Png);
            }
            for (int i = 0; i <= 9; i++) Save($"d_0{i}", GameScreens.Label(i.ToString(), GameScreens.NumberFontSize));
            var names = new[]
            {
                ("keikoku", "渓谷の宿場"), ("suginami", "杉並の旧街道"), ("syoku", "食神のほこら"), ("kakejiku", "掛軸裏の洞窟"),
                ("fei", "フェイの最終問題"), ("chikurin", "竹林の村"), ("sancho_machi", "山頂の町"), ("nimen", "二面地蔵の谷"),
                ("kigan", "奇岩谷"), ("chikasui", "地下水脈の村"), ("taiyo", "太陽の大地"), ("ougon", "黄金都市"), ("niji", "虹の根もと"),
            };
            foreach (var (file, name) in names) Save(file, GameScreens.Label(name, GameScreens.NameFontSize));
            foreach (var menu in GameScreens.MenuLabels) Save("menu_" + menu.Key, GameScreens.Window(menu.Value, 32, GameScreens.MenuBox.Size));
            Save("next", GameScreens.Window("すすむ", 30, GameScreens.NextBox.Size));
            Save("naoki_msg_03", GameScreens.Label("ナオキ「", GameScreens.MessageFontSize));
            Save("gaibara_msg_09", GameScreens.Label("ガイバラ「", GameScreens.MessageFontSize));
        }
    }

    /// <summary>Plays the scenes in real time; the diary menu waits for Enter, Space or a click.</summary>
    class GameWindow : Form
    {
        readonly System.Collections.Generic.List<Scene> scenes;
        readonly Stopwatch clock = new Stopwatch();
        readonly Timer timer = new Timer { Interval = 33 };
        int index;
        Bitmap frame;

        public GameWindow(System.Collections.Generic.List<Scene> scenes)
        {
            this.scenes = scenes;
            Text = "GameStandIn";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(GameScreens.Width, GameScreens.Height);
            DoubleBuffered = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space) Next(); };
            MouseClick += (s, e) => Next();
            timer.Tick += (s, e) => Tick();
            clock.Start();
            timer.Start();
            Tick();
        }

        void Next()
        {
            if (scenes[index].WaitForKey) { index++; clock.Restart(); }
        }

        void Tick()
        {
            var scene = scenes[index];
            var t = clock.Elapsed.TotalSeconds;
            if (!scene.WaitForKey && t >= scene.Seconds && index < scenes.Count - 1)
            {
                index++;
                clock.Restart();
                scene = scenes[index];
                t = 0;
            }
            frame?.Dispose();
            frame = scene.Frame(Math.Min(t, scene.Seconds));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (frame != null) e.Graphics.DrawImageUnscaled(frame, 0, 0);
        }
    }
}
