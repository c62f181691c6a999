// Stand-in for the recording server's ServiceExecutor and its four services, which these machines
// lack. Run as ServiceExecutor.exe it carries out one command of ServiceManagerApp and logs it;
// bundled under a service's name it runs as that service until it is ended.
using System;
using System.Diagnostics;
using System.IO;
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

        /// <summary>Carries out one command; 0 when done, 1 for a command it does not know.</summary>
        public static int Execute(string command)
        {
            File.AppendAllText(Path.Combine(Folder, "ServiceExecutor.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + command + Environment.NewLine);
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
