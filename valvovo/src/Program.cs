/*
 * Copies two connection strings from the app config into static StaticIni fields, then runs the
 * FindMem form on the Windows Forms message loop.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace valvovo
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A missing config key leaves the field null rather than throwing.
            StaticIni.ConnString = ConfigurationManager.AppSettings["ConnString"];
            StaticIni.ConnStringOledb = ConfigurationManager.AppSettings["ConnStringOledb"];
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the form closes.
            Application.Run(new FindMem());
        }
    }
}
