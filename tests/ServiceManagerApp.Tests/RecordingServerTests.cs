using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using MSLib.MSInfo;
using Xunit;
using static ServiceManagerApp.Tests.CommunicatorTests;

namespace ServiceManagerApp.Tests
{
    /// <summary>
    /// Starts the program's window on a fresh settings store, and with it the recording server's
    /// stand-ins; ends every service and puts the INI back afterwards.
    /// </summary>
    public sealed class RecordingServer : IDisposable
    {
        public static readonly string ServiceFolder = Path.Combine(MSInfoManager.Path, "Bin", "Service");
        public static readonly string[] Services = { "RSWatchDogService", "RSMasterService", "RSStorageService", "RSRecordService" };
        private readonly string[] ini = File.ReadAllLines(Path.Combine(MSInfoManager.Path, MSInfoManager.FileName));
        public readonly Desktop Desktop;

        public RecordingServer()
        {
            EndServices();
            File.Delete(Path.Combine(ServiceFolder, "MasterSettings.xml"));
            File.Delete(Log);
            Desktop = new Desktop();
        }

        internal SystemControl Control
        {
            get { return Desktop.Control; }
        }

        public static string Log
        {
            get { return Path.Combine(ServiceFolder, "ServiceExecutor.log"); }
        }

        public static bool AllAre(ServiceControllerStatus status)
        {
            return Array.TrueForAll(new[] { SystemControl.m_strWatchdogServiceName, SystemControl.m_strMasterServiceName,
                SystemControl.m_strStorageServiceName, SystemControl.m_strRecordServiceName }, name => SystemControl.GetStatusWin32Service(name) == status);
        }

        public static void EndServices()
        {
            foreach (string name in Services)
            {
                foreach (Process process in Process.GetProcessesByName(name))
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
        }

        public void Dispose()
        {
            Desktop.Dispose();
            EndServices();
            File.WriteAllLines(Path.Combine(MSInfoManager.Path, MSInfoManager.FileName), ini);
        }
    }

    [CollectionDefinition("recording server")]
    public class RecordingServerCollection : ICollectionFixture<RecordingServer>
    {
    }

    [Collection("recording server")]
    public class SystemControlTests
    {
        private readonly RecordingServer server;

        public SystemControlTests(RecordingServer server)
        {
            this.server = server;
        }

        [Fact]
        public void Start_at_program_start_sends_the_network_drives_and_runs_every_service()
        {
            Assert.True(RecordingServer.AllAre(ServiceControllerStatus.Running));
            string[] log = File.ReadAllLines(RecordingServer.Log);
            Assert.Matches(@" /execute:savend[A-Z]*$", log[0]);
            Assert.Contains(log, line => line.EndsWith(" /start"));
        }

        [Fact]
        public void Stop_ends_the_services_and_start_brings_them_back()
        {
            server.Control.StopService();
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Stopped));
            server.Control.StartService();
            Assert.Equal(ServiceControllerStatus.Running, SystemControl.GetStatusWin32Service(SystemControl.m_strWatchdogServiceName));
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Running));
        }
    }
}
