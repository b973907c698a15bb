using System;
using System.Windows.Forms;
using MyTestOpenCV3.UI.Forms;

namespace MyTestOpenCV3
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SimpleModeForm());
        }
    }
}
