using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyTestOpenCV3.Models;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// Runs each test in a fresh working folder (records/ is written there) with a fresh config
    /// that reaches no server and shows no update notice.
    /// </summary>
    public abstract class FormTestBase : IDisposable
    {
        protected readonly string WorkDir = Path.Combine(Path.GetTempPath(), "sas-test-" + Guid.NewGuid().ToString("N"));
        private readonly string previousDir = Environment.CurrentDirectory;

        protected FormTestBase()
        {
            Directory.CreateDirectory(WorkDir);
            Environment.CurrentDirectory = WorkDir;
            var config = ConfigModel.LoadInstance(Path.Combine(WorkDir, "no-config.json"));
            config.SkipVersion = typeof(ConfigModel).Assembly.GetName().Version.ToString();
            config.UpdateApiUrl = "http://127.0.0.1:9/";
            config.FirebaseSignUpUrl = "http://127.0.0.1:9/signUp?key={0}";
            config.EnableSendToServer = false;
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Runs the message loop (timers, paints, awaited continuations) for a while, or until done.</summary>
        protected static void Pump(double seconds, Func<bool> done = null)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until && done?.Invoke() != true)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers the area selection with a rectangle on the screen, as a drag would.
        /// </summary>
        protected static void SelectOnScreenWhenAsked(Rectangle screenRect)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var selector = Application.OpenForms.OfType<RectSelector>().FirstOrDefault();
                if (selector == null) return;
                timer.Stop();
                selector.SetResult(screenRect);
                selector.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = previousDir;
            try { Directory.Delete(WorkDir, true); } catch (IOException) { }
        }
    }

    /// <summary>A borderless window on the X display that shows the stand-in game's screens.</summary>
    public class GameScreenWindow : Form
    {
        private Bitmap screen;

        public GameScreenWindow(Point location)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            ClientSize = new Size(GameStandIn.GameScreens.Width, GameStandIn.GameScreens.Height);
        }

        public void ShowScreen(Bitmap next)
        {
            screen?.Dispose();
            screen = next;
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (screen != null) e.Graphics.DrawImageUnscaled(screen, 0, 0);
        }
    }
}
