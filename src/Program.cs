/*
 * Entry point that allows only one running copy by means of a named mutex, then runs
 * PropertiesForm until it closes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using MSLib;

namespace ServiceManagerApp
{
    internal static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Mutex mutex = new Mutex(false, "MUTEX_MEDIASERVER_SERVICE_MANAGER");
            // If the mutex is not acquired within one second, the user is told the program is
            // already running and the process exits.
            if (!mutex.WaitOne(1000, false))
            {
                MessageBox.Show(LangLib.MultilingualOperation.GetText(LangLib.StringID.TXT_ALREADYRUNNING), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
            try
            {
                Application.Run(new PropertiesForm());
            }
            catch (Exception ex)
            {
                // An exception escaping the form is only written to debug output, and then the
                // mutex is released.
                Debug.WriteLine(ex.ToString(), "[NVR][ServiceManagerApp][Main]");
            }
            mutex.ReleaseMutex();
        }
    }
}
