using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MyTestOpenCV3.Analyzer;
using MyTestOpenCV3.DAO;
using MyTestOpenCV3.Models;
using MyTestOpenCV3.UI.Forms;
using MyTestOpenCV3.Utils;
using Newtonsoft.Json.Linq;
using ServiceStandIn;
using Xunit;
using static MyTestOpenCV3.ScanStatus;

namespace MyTestOpenCV3.Tests
{
    /// <summary>
    /// The main window's update check, ranking-site profile and live progress against the
    /// stand-in server. Message boxes are answered No as they open; their texts are kept.
    /// </summary>
    [Collection("X display")]
    public class ServerTests : FormTestBase
    {
        /// <summary>
        /// The server keeps this instance, so a test that changes Version after startup changes
        /// what the next form start is offered.
        /// </summary>
        readonly Options options = new Options();
        readonly Server server;
        readonly List<string> messages = new List<string>();
        readonly Timer answer;

        // The program's own version, as Application.ProductVersion gives it in the program.
        static readonly string ProgramVersion =
            typeof(SimpleModeForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

        public ServerTests()
        {
            // Set before the server starts, so by default the offered version equals the program's
            // own and no update message appears.
            options.Version = ProgramVersion;
            server = StartServer(options);
            answer = AnswerMessageBoxes(messages);
        }

        /// <summary>
        /// The answering timer stops first, so no box is answered while the server and base are
        /// torn down.
        /// </summary>
        public override void Dispose()
        {
            answer.Dispose();
            server.Dispose();
            base.Dispose();
        }

        static SimpleModeForm StartForm()
        {
            var form = new SimpleModeForm();
            form.Show();
            // A short pump lets the startup handlers run, including the update check.
            Pump(0.3);
            return form;
        }

        static void Close(Form form)
        {
            form.Close();
            // Waiting until the form is disposed keeps one window from overlapping the next start.
            Pump(5, () => form.IsDisposed);
        }

        /// <summary>As a user clicks it: the button's tab is shown first.</summary>
        static void Click(Form form, string name)
        {
            var button = Field<Button>(form, name);
            Control page = button;
            while (!(page is TabPage)) page = page.Parent;
            Field<TabControl>(form, "tabControl1").SelectedTab = (TabPage)page;
            button.PerformClick();
        }

        /// <summary>A node of the runner's part of the realtime database, or null.</summary>
        static JToken Runner(string path)
        {
            var auth = JsonUtil.LoadJson<FirebaseRealtimeDbManager.AuthInfo>(ConfigModel.Get().AuthInfoFile);
            // No saved auth file means nothing can be looked up, so this is treated as an absent
            // node.
            if (auth == null) return null;
            using (var http = new WebClient { Encoding = Encoding.UTF8 })
            {
                // The path is the runner's uid node plus the given path. An empty path gives the
                // whole uid node.
                var url = $"{ConfigModel.Get().FirebaseRTDBUrl}{ConfigModel.Get().FirebaseRTDBPath}/{auth.Uid}/{path}.json?auth={Uri.EscapeDataString(auth.IdToken)}";
                var node = JToken.Parse(http.DownloadString(url));
                // The database answers a JSON null for a missing node; returning C# null lets
                // callers use ?. and Assert.Null.
                return node.Type == JTokenType.Null ? null : node;
            }
        }

        [Fact]
        public void AtStart_AHigherVersionIsOffered_TheSameVersionIsNot()
        {
            options.Version = "9.0.0.0";
            var form = StartForm();
            Pump(5, () => messages.Any());
            Close(form);
            Assert.Contains("最新バージョン: 9.0.0.0", Assert.Single(messages));

            options.Version = ProgramVersion;
            form = StartForm();
            // Nothing is expected here, so a fixed wait stands in for a condition.
            Pump(2);
            Close(form);
            // The second start offered the same version and added no message.
            Assert.Single(messages);
        }

        [Fact]
        public void Profile_AKnownKeyFillsIt_ItsHashIsSavedAndSentAfterANewStart_AnUnknownKeyFails()
        {
            var form = StartForm();
            var error = Field<Label>(form, "errorLabel");
            Field<TextBox>(form, "textBoxCombineKey").Text = "no-such-key";
            Click(form, "btnShirenRankCombine");
            Pump(5, () => error.Visible);
            Assert.Equal("データ取得失敗", error.Text);

            Field<TextBox>(form, "textBoxCombineKey").Text = "standin-key-1";
            Click(form, "btnShirenRankCombine");
            // The name box starts as 名無しの風来人, so a change means the profile arrived.
            Pump(5, () => Field<TextBox>(form, "textBoxName").Text != "名無しの風来人");
            Assert.Equal("スタンドイン風来人", Field<TextBox>(form, "textBoxName").Text);
            Assert.Equal("https://www.youtube.com/@standin-runner", Field<TextBox>(form, "textBoxChannnelUrl").Text);
            Click(form, "btnSaveUserInfo");
            // The save confirmation is the only box, so the failed lookup raised none.
            Assert.Equal(new[] { "ユーザー情報を保存しました。" }, messages);
            Close(form);

            // A new start reads config.json.
            var saved = ConfigModel.LoadInstance(Path.Combine(Path.GetDirectoryName(typeof(ConfigModel).Assembly.Location), "config.json"));
            Assert.Equal("5f2b9c0e7a1d4b3c8e6f0a2d9b7c1e4f", saved.UserHash);
            form = StartForm();
            Field<CheckBox>(form, "checkBoxSendServer").Checked = true;
            Pump(5, () => Runner("summary") != null);
            Assert.Equal("5f2b9c0e7a1d4b3c8e6f0a2d9b7c1e4f", (string)Runner("summary")["UserHash"]);
            Close(form);
        }

        [Fact]
        public void Sending_LeavesTheSummarySectorsAndMiniSectorsWithTheirOwnTimes_UntickingRemovesThem()
        {
            var form = StartForm();
            var send = Field<CheckBox>(form, "checkBoxSendServer");
            send.Checked = true;
            var analyzer = Field<FloorInfoAnalyzer>(form, "FloorAnalyzer");
            var tickState = Field<TickScanState>(form, "TickState");
            // 食神のほこら 1F-7F: mini sectors 1F, 2F, 3F, 4F and 5～6F make the first sector.
            analyzer.CurrentStatus.CurrentDungeon = Dungeon.SYOKU;
            // Each floor's report carries the time reached before it: 0, 3, 7, 12, 18, 25 and 33 s
            // for floors 1-7. The last entry only follows floor 7. So mini sectors are 3, 4, 5 and
            // 6 s, 5～6F is 7+8 = 15 s, and the sector is 33 s.
            var seconds = new[] { 3, 4, 5, 6, 7, 8, 0 };
            var time = TimeSpan.Zero;
            for (int floor = 1; floor <= 7; floor++)
            {
                // Results are fed straight to EvalResult, with no image scan behind them.
                analyzer.EvalResult(tickState, new ScanResult(Dungeon.SYOKU, floor, "食神のほこら", time, 0, 0, 0, DungeonProgress.STARTED));
                // Each floor waits until the server shows it, so every floor's send is seen before
                // the next.
                Pump(5, () => (int?)Runner("summary")?["FloorNumber"] == floor);
                time += TimeSpan.FromSeconds(seconds[floor - 1]);
            }

            Assert.Equal("0:00:33.00", (string)Runner("sector/1")["SectorTime"]);
            Assert.Equal(new[] { "0:00:03.00", "0:00:04.00", "0:00:05.00", "0:00:06.00", "0:00:15.00" },
                Enumerable.Range(1, 5).Select(i => (string)Runner($"minisector/{i}")["SectorTime"]));
            Assert.Equal("食神のほこら", (string)Runner("summary")["Dungeon"]);

            send.Checked = false;
            // Unticking is expected to delete the runner's whole node.
            Pump(5, () => Runner("") == null);
            Assert.Null(Runner(""));
            Close(form);
        }
    }
}
