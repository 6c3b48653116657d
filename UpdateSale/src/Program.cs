/*
 * Main first terminates every running process with the given name, then configures an
 * UpdateModule.UpdateClass and starts it. The configuration lists one file name, a remote base
 * address, the application's startup folder as the save path, a window title and a buffer size.
 * Completion is reported through the UpdateComplete event, which shows a message box.
 */
using System;

namespace UpdateSale
{
    class Program
    {
        /// <summary>
        /// 这是一个杀死进程的方法，杀死当前软件，完成软件自升级
        /// </summary>
        /// <param name="processName">要杀死的进程名</param>
        private static void KillProcess(string processName)
        {
            try
            {
                // GetProcessesByName expects the name without the ".exe" extension and returns an
                // empty array when nothing matches, so the loop then does nothing.
                System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName(processName);
                foreach (System.Diagnostics.Process process in Processes)
                {
                    process.Kill();
                    // Kill returns before the process has ended, so waiting here keeps Update from
                    // starting while a target is still shutting down.
                    process.WaitForExit();
                }

            }
            catch (Exception e)
            {
                throw new Exception("", e);
            }

        }
        /// <summary>
        /// 这是主方法，进入更新程序
        /// </summary>
        [STAThread]
        static void Main()
        {
            //进入更新程序前杀死程序主进程
            KillProcess("valvovo");
            Update();
        }
        /// <summary>
        /// 这是更版本更新程序
        /// </summary>
        private static void Update()
        {
            UpdateModule.UpdateClass u = new UpdateModule.UpdateClass();
            System.Collections.ArrayList fl = new System.Collections.ArrayList();
            fl.Add("valvovo.exe");
            u.FileList = fl;
            u.RemoteUrl = "http://updates.example/app/";
            u.SavePath = System.Windows.Forms.Application.StartupPath;
            u.WindowText = "示例软件升级程序";
            u.BufferSize = 2048000;
            // Attaching the handler before StartUpdate means it is already subscribed whenever the
            // event is raised.
            u.UpdateComplete += new UpdateModule.UpdateClass.UpdateCompleteHandler(update_UpdateComplete);
            u.StartUpdate();
        }
        //当更新完成
        static void update_UpdateComplete(object sender, UpdateModule.UpdateEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("升级成功");
        }

    }
}
