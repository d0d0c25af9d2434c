using System.Runtime.InteropServices;

namespace ExcelDesigner
{
    /// <summary>
    /// Windows' user32.dll, used to embed the Excel window into the designer.
    /// </summary>
    public class User32
    {
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SetParent(int hWndChild, int hWndNewParent);
    }
}
