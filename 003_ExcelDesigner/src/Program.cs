using System;
using System.Windows.Forms;
using ExcelDesigner.From;

namespace ExcelDesigner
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
            Application.Run(new ExcelTemplateDesigner());
        }
    }
}
