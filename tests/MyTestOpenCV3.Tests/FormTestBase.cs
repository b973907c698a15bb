using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MyTestOpenCV3.Models;
using ServiceStandIn;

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
            // Mono's WindowsFormsSynchronizationContext posts to the thread that made the first
            // control in the process, which may be another test's thread; awaited continuations
            // here come back to this test's thread, which pumps them.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new TestThreadContext());
            Directory.CreateDirectory(WorkDir);
            Environment.CurrentDirectory = WorkDir;
            var config = ConfigModel.LoadInstance(Path.Combine(WorkDir, "no-config.json"));
            config.SkipVersion = typeof(ConfigModel).Assembly.GetName().Version.ToString();
            config.UpdateApiUrl = "http://127.0.0.1:9/";
            config.FirebaseSignUpUrl = "http://127.0.0.1:9/signUp?key={0}";
            config.EnableSendToServer = false;
        }

        /// <summary>
        /// The stand-in server on a free port of this machine, with the config pointed at it as the
        /// stand-in's config.json points it.
        /// </summary>
        internal static Server StartServer(Options options)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            options.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new Server(options);
            var config = ConfigModel.Get();
            config.UpdateApiUrl = server.BaseUrl + "api/v1/user/tools/sas";
            config.ShirenrankUrl = server.BaseUrl.TrimEnd('/');
            config.FirebaseSignUpUrl = server.BaseUrl + "v1/accounts:signUp?key={0}";
            config.FirebaseTokenRefreshUrl = server.BaseUrl + "v1/token?key={0}";
            config.FirebaseRTDBUrl = server.BaseUrl + "db/";
            config.FirebaseRTDBAPIKey = "standin";
            return server;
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

        /// <summary>Answers each message box as it opens (No, or closes one with only OK) and keeps its text.</summary>
        protected static System.Windows.Forms.Timer AnswerMessageBoxes(List<string> texts)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.No;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Drags a rectangle on the screen in the area selection when it opens, as the user does:
        /// the button goes up a tick after the move, once the selection's outline is drawn.
        /// </summary>
        protected static void SelectOnScreenWhenAsked(Rectangle screenRect)
        {
            MouseEventArgs At(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var down = false;
            timer.Tick += (s, e) =>
            {
                var selector = Application.OpenForms.OfType<RectSelector>().FirstOrDefault(f => f.Visible);
                if (selector == null) return;
                if (!down)
                {
                    Call(selector, "OnMouseDown", At(screenRect.Left, screenRect.Top));
                    Call(selector, "OnMouseMove", At(screenRect.Right, screenRect.Bottom));
                    down = true;
                    return;
                }
                timer.Stop();
                Call(selector, "OnMouseUp", At(screenRect.Right, screenRect.Bottom));
            };
            timer.Start();
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = previousDir;
            try { Directory.Delete(WorkDir, true); } catch (IOException) { }
        }
    }

    /// <summary>Posts to the thread that made it, through a control of its own.</summary>
    sealed class TestThreadContext : SynchronizationContext
    {
        private readonly Control marshal = new Control();

        public TestThreadContext()
        {
            marshal.CreateControl();
        }

        public override void Post(SendOrPostCallback d, object state) => marshal.BeginInvoke(d, state);

        public override void Send(SendOrPostCallback d, object state) => marshal.Invoke(d, state);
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
