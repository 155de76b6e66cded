/*
 * Starts the Windows Forms application and runs MainForm as its main window until that window
 * closes.
 */
using System;
using System.Windows.Forms;

namespace ValnoZa.NetModuleSearch.Configuration
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
