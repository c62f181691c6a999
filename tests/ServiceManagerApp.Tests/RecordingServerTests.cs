/*
 * Provides the shared fixture for tests that need a running recording server, along with tests of
 * SystemControl's start and stop. RecordingServer is built once per collection. It kills leftover
 * services, deletes the Master's settings file and the executor log, points the download folder
 * into the install path and opens the window. Each test class then calls Settle in its constructor
 * before using Control. Dispose closes the window, kills the services and writes back the INI
 * lines captured at construction.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.ServiceProcess;
using System.Windows.Forms;
using LangLib;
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
        /// <summary>
        /// These are process names, used by EndServices; the status checks use SystemControl's
        /// service names instead.
        /// </summary>
        public static readonly string[] Services = { "RSWatchDogService", "RSMasterService", "RSStorageService", "RSRecordService" };
        /// <summary>
        /// This is read in the field initializer, which runs before the constructor's INI write, so
        /// Dispose restores the file as it was before the fixture touched it.
        /// </summary>
        private readonly string[] ini = File.ReadAllLines(Path.Combine(MSInfoManager.Path, MSInfoManager.FileName));
        public readonly Desktop Desktop;

        public RecordingServer()
        {
            EndServices();
            File.Delete(Path.Combine(ServiceFolder, "MasterSettings.xml"));
            File.Delete(Log);
            MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "DownloadFolder", Path.Combine(MSInfoManager.Path, "Download"));
            Desktop = new Desktop();
        }

        internal SystemControl Control
        {
            get { return Desktop.Control; }
        }

        /// <summary>
        /// Waits until the services run and the window's settings are loaded, after what the
        /// 5 s status timer would do now, so that no late reply refreshes a tab under a test.
        /// </summary>
        public void Settle()
        {
            WaitFor(() => AllAre(ServiceControllerStatus.Running));
            Desktop.Call("UpdateServiceStatus");
            Communicator communicator = Control.myCommunicator;
            Control.InitialSetting();
            // All four configurators must show data from the service before a test starts, so that
            // a late reply cannot overwrite what the test sets.
            WaitFor(() => communicator.networkConfigurator.GetListNic2Info().Count > 0 && communicator.userConfigurator.admin.user_uid == 1
                && communicator.ntpConfigurator.StorageServerUid == 1 && communicator.systemSettingConfigurator.StorageServerUid == 1);
            // The extra second lets replies still in flight land; TakeSeen then discards any
            // dialogs they raised, so each test sees only its own.
            Thread.Sleep(1000);
            Desktop.TakeSeen();
        }

        public static string Log
        {
            get { return Path.Combine(ServiceFolder, "ServiceExecutor.log"); }
        }

        public static bool AllAre(ServiceControllerStatus status)
        {
            // Passes only when all four services report the given status; a mix of running and
            // stopped gives false.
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
                    // Waits at most 5 s per process, so a process that will not exit delays
                    // teardown but does not hang it.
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
            server.Settle();
        }

        [Fact]
        public void Start_at_program_start_sends_the_network_drives_and_runs_every_service()
        {
            Assert.True(RecordingServer.AllAre(ServiceControllerStatus.Running));
            // Each command starts an executor of its own, so the two may log in either order.
            string[] log = File.ReadAllLines(RecordingServer.Log);
            // The drives command ends with savend and optional capital letters, so the pattern is
            // anchored at the end of the line.
            Assert.Contains(log, line => Regex.IsMatch(line, @" /execute:savend[A-Z]*$"));
            Assert.Contains(log, line => line.EndsWith(" /start"));
        }

        /// <summary>
        /// Checks the startup tab after a refresh. Every service label must show the same service
        /// text, and the start and stop buttons must be enabled opposite to each other. The NTP
        /// address box stands for whether the settings tabs are enabled.
        /// </summary>
        private void StatusShows(StringID service, StringID licence, bool startEnabled, bool tabsEnabled)
        {
            Desktop desktop = server.Desktop;
            desktop.Call("UpdateServiceStatus");
            foreach (string label in new[] { "Tab1LblWatchdog2", "Tab1LblMaster2", "Tab1LblStorage2", "Tab1LblRecord2" })
                Assert.Equal(SystemControl.GetText(service), desktop.Get<Label>(label).Text);
            Assert.Equal(SystemControl.GetText(licence), desktop.Get<Label>("Tab1LblLicensing2").Text);
            Assert.Equal(startEnabled, desktop.Get<Button>("Tab1BtnStartService").Enabled);
            Assert.Equal(!startEnabled, desktop.Get<Button>("Tab1BtnStopService").Enabled);
            Assert.Equal(tabsEnabled, desktop.Get<TextBox>("textNTPServerAddress").Enabled);
        }

        [Fact]
        public void Stop_ends_the_services_and_start_brings_them_back_as_the_startup_tab_shows()
        {
            StatusShows(StringID.SSF_ACTIVE, StringID.SSF_ACTIVATION, false, true);
            server.Control.StopService();
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Stopped));
            StatusShows(StringID.SSF_INACTIVE, StringID.SSF_INACTIVATION, true, false);

            server.Control.StartService();
            // This is checked right after StartService returns and before any wait, so the
            // watchdog must already be running when the call ends.
            Assert.Equal(ServiceControllerStatus.Running, SystemControl.GetStatusWin32Service(SystemControl.m_strWatchdogServiceName));
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Running));
            StatusShows(StringID.SSF_ACTIVE, StringID.SSF_ACTIVATION, false, true);
        }

        [Fact]
        public void Start_gives_up_when_the_executor_cannot_be_reached()
        {
            server.Control.StopService();
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Stopped));
            string executor = Path.Combine(RecordingServer.ServiceFolder, "ServiceExecutor.exe");
            File.Move(executor, executor + ".away");
            try
            {
                // Runs on a background thread, so if StartService hangs the Join times out and the
                // test process can still exit.
                Thread start = new Thread(server.Control.StartService) { IsBackground = true };
                start.Start();
                Assert.True(start.Join(90000), "the start never ended");
            }
            finally
            {
                // Puts the executor back even when the Join fails, so later tests can start the
                // services.
                File.Move(executor + ".away", executor);
            }
            server.Control.StartService();
            WaitFor(() => RecordingServer.AllAre(ServiceControllerStatus.Running));
        }
    }
}
