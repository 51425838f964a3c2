/*
 * Starts the Windows Forms application: it enables visual styles, sets the default text rendering,
 * then runs Form1 until the form closes.
 */
using System;
using System.Windows.Forms;

namespace ir_kit
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
