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
            ExcelTemplateDesigner designer = new ExcelTemplateDesigner();
            try
            {
                Application.Run(designer);
            }
            catch (ObjectDisposedException) when (designer.IsDisposed)
            {
                // an expired trial's Close (Application.Exit) disposed the window while Run was showing it
            }
        }
    }
}
