// Stand-in for the recording server's ServiceExecutor and its four services, which these machines
// lack. Run as ServiceExecutor.exe it carries out one command of ServiceManagerApp and logs it;
// bundled under a service's name it runs as that service until it is ended.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using MSLib.MSInfo;

namespace RecordingServer
{
    public static class ServiceExecutor
    {
        /// <summary>Started in this order: the Watchdog last, since the program waits for it alone.</summary>
        public static readonly string[] ServiceNames = { "RSMasterService", "RSStorageService", "RSRecordService", "RSWatchDogService" };
        private const string WatchdogName = "RSWatchDogService";
        private const string MasterName = "RSMasterService";

        public static string Folder
        {
            get { return MSInfoManager.ProgramFolder; }
        }

        public static int Main(string[] args)
        {
            string role = Path.GetFileName(Process.GetCurrentProcess().ProcessName);
            if (role == MasterName)
            {
                new MasterService(Path.Combine(Folder, MasterService.StoreFileName)).Run();
                return 0;
            }
            if (Array.IndexOf(ServiceNames, role) >= 0)
            {
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            return Execute(args.Length > 0 ? args[0] : "");
        }

        private const int O_WRONLY = 0x1, O_CREAT = 0x40, O_APPEND = 0x400;

        [DllImport("libc")]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc")]
        private static extern int close(int fd);

        /// <summary>
        /// Appends a line to ServiceExecutor.log in one write to a file opened O_APPEND: the program
        /// starts an executor per command, and Mono's FileMode.Append seeks to the end instead, so
        /// that executors started together overwrote each other's lines.
        /// </summary>
        private static void Log(string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            int fd = open(Path.Combine(Folder, "ServiceExecutor.log"), O_WRONLY | O_CREAT | O_APPEND, 420 /* rw-r--r-- */);
            write(fd, bytes, (IntPtr)bytes.Length);
            close(fd);
        }

        /// <summary>Carries out one command; 0 when done, 1 for a command it does not know.</summary>
        public static int Execute(string command)
        {
            Log(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + command + Environment.NewLine);
            string store = Path.Combine(Folder, MasterService.StoreFileName);

            if (command == "/start")
            {
                if (Process.GetProcessesByName(WatchdogName).Length == 0)
                {
                    foreach (string name in ServiceNames)
                        Process.Start(new ProcessStartInfo(Path.Combine(Folder, name)) { UseShellExecute = false, WorkingDirectory = Folder });
                }
            }
            else if (command == "/stop")
            {
                foreach (string name in ServiceNames)
                {
                    foreach (Process process in Process.GetProcessesByName(name))
                    {
                        process.Kill();
                        process.WaitForExit(5000);
                    }
                }
            }
            else if (command.StartsWith("/setlanguage:"))
            {
                MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "Language", command.Substring("/setlanguage:".Length));
            }
            else if (command == "/Password:reset")
            {
                SettingsStore.ResetAdminPassword(store);
            }
            else if (command == "/DB:reset")
            {
                SettingsStore.Reset(store);
            }
            else if (!command.StartsWith("/execute:"))
            {
                return 1;
            }
            return 0;
        }
    }
}
