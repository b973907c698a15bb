using System;
using System.Windows.Forms;
using MyTestOpenCV3.UI.Forms;
using OpenCvSharp;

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
            // OpenCV のウインドウ (GTK 3) を最初のフォームより先に初期化する。Mono の Windows Forms が
            // GTK 2 のライブラリを読み込んだ後では GTK 3 が初期化できない。ウインドウは専用スレッドで描画される。
            Cv2.StartWindowThread();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SimpleModeForm());
        }
    }
}
