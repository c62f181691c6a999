/*
 * Tests the update check against a local HTTP server. UpdateServer recreates a temporary root and
 * builds the folder path the program reads from the INI's layer keys. It writes the history file,
 * copies in an installer and a note, then starts the given command and waits until its port
 * accepts connections. UpdateTests presses the Update tab's check, waits for the window's HTTP
 * thread to end and compares the dialogs it raised. It also covers the resumed download, the
 * schedule fields and the cycle timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MSLib.MSInfo;
using Xunit;
using static ServiceManagerApp.Tests.CommunicatorTests;

namespace ServiceManagerApp.Tests
{
    /// <summary>
    /// The update server: webfsd (Debian's webfs), or the program given, on this machine serving a
    /// folder laid out as the program asks for it, with the installer stand-in and a release note.
    /// </summary>
    public sealed class UpdateServer : IDisposable
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "update-server");
        /// <summary>
        /// In these format strings, {0} is the port and {1} the served root.
        /// </summary>
        public const string Webfs = "webfsd -F -p {0} -i 127.0.0.1 -r {1}";
        /// <summary>Python's http.server, which answers a range request with the whole file.</summary>
        public const string NoRanges = "python3 -m http.server {0} -b 127.0.0.1 -d {1}";
        private readonly Process server;

        public UpdateServer(params string[] history) : this(Webfs, history)
        {
        }

        public UpdateServer(string program, string[] history)
        {
            // Removes an earlier server's files, so a test sees only the history it passes in.
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            Directory.CreateDirectory(Folder);
            // With no history lines, no info file is written; this is how a test gets a server
            // without history.
            if (history.Length > 0)
                File.WriteAllLines(Path.Combine(Folder, ClassDefine.INFO_FILE_NAME), history);
            File.Copy(Path.Combine(MSInfoManager.Path, "Setup", "Setup.exe"), Path.Combine(Folder, "setup.exe"));
            File.WriteAllText(Path.Combine(Folder, "note.txt"), "Release note");
            // The command is split into at most two parts: the first word is the program and the
            // rest is passed as its argument string.
            string[] command = string.Format(program, ClassDefine.HTTP_SERVER_PORT_NO, Root).Split(new[] { ' ' }, 2);
            server = Process.Start(command[0], command[1]);
            // Polls until a TCP connection succeeds; refused connections throw SocketException and
            // count as not ready.
            WaitFor(() =>
            {
                try
                {
                    using (new TcpClient("127.0.0.1", ClassDefine.HTTP_SERVER_PORT_NO))
                        return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public static string Folder
        {
            get
            {
                // Each of the four layer values read from the INI becomes one more folder level
                // under the group folder.
                string folder = Path.Combine(Root, ClassDefine.NETI_GROUP_NAME);
                foreach (string layer in new[] { "Layer2", "Layer3", "Layer4", "Layer5" })
                    folder = Path.Combine(folder, MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, layer));
                return folder;
            }
        }

        public void Dispose()
        {
            // Kills the process and then waits, so it has ended before another test starts a
            // server on the same port.
            server.Kill();
            server.WaitForExit();
        }
    }

    [Collection("recording server")]
    public class UpdateTests
    {
        private readonly Desktop desktop;
        /// <summary>
        /// This is read when the test class is made, after the fixture has set DownloadFolder.
        /// </summary>
        private readonly string download = MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, "DownloadFolder");

        public UpdateTests(RecordingServer server)
        {
            desktop = server.Desktop;
            server.Settle();
            // Empties the download folder, so a part left by an earlier test cannot be resumed.
            foreach (string file in Directory.GetFiles(download))
                File.Delete(file);
        }

        /// <summary>
        /// Builds one history line: the version, a date, a time, the forced and cached flags, then
        /// the installer and note file names, joined by the program's delimiter.
        /// </summary>
        private static string Release(string version, string forced = "N", string cached = "N")
        {
            return string.Join(ClassDefine.UPDATE_DELIMETER.ToString(), version, "20261201", "120000", forced, cached, "setup.exe", "note.txt");
        }

        /// <summary>"Check for updates now", as pressed on the Update tab; the dialogs it opened.</summary>
        private List<string> CheckNow()
        {
            desktop.Call("btnUpdateCheck_Click", null, EventArgs.Empty);
            // Allows up to 60 s for the check's thread to end before the dialogs are taken.
            WaitFor(() => !desktop.Get<Thread>("m_thHTTPServer").IsAlive, 60000);
            return desktop.TakeSeen();
        }

        [Fact]
        public void Check_now_reports_a_server_that_is_down_locked_or_without_history()
        {
            // No server is running yet, so this is the message for an unreachable server.
            Assert.Equal(new[] { ClassDefine.GetMessage(21) }, CheckNow());
            using (new UpdateServer(Release("v9.0.0_1")))
            {
                // A lock file in the served folder must be reported instead of the release being
                // offered.
                File.WriteAllText(Path.Combine(UpdateServer.Folder, ClassDefine.LOCK_FILE_NAME), "");
                Assert.Equal(new[] { ClassDefine.GetMessage(36) }, CheckNow());
            }
            using (new UpdateServer())
                Assert.StartsWith(ClassDefine.GetMessage(38).Replace("%s", ClassDefine.INFO_FILE_NAME), Assert.Single(CheckNow()));
        }

        [Fact]
        public void A_cancelled_block_download_fails()
        {
            using (new UpdateServer(Release("v1.3.0_200")))
            {
                string serverIP = MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, "ServerIP");
                ClassUpdateHTTP http = new ClassUpdateHTTP(serverIP);
                http.SetHTTPModel(serverIP, desktop.Get<string>("m_szUpdateFolder"));
                // CheckCancel returns true from the start, so BlockDownload must give up and
                // return false.
                http.CheckCancel = () => true;
                Assert.False(http.BlockDownload("setup.exe", Path.Combine(download, "setup.exe")));
            }
        }

        [Theory]
        [InlineData("v1.2.0_100", false)]
        [InlineData("v1.1.9_900", false)]
        [InlineData("v0.9.0_100", false)]
        [InlineData("v1.2.0_101", true)]
        [InlineData("v1.2.1_1", true)]
        [InlineData("v1.3.0_1", true)]
        [InlineData("v2.0.0_1", true)]
        public void Check_now_offers_only_a_last_release_newer_than_the_installed_one(string version, bool offered)
        {
            // Guards the premise: the installed version is v1.2.0_100, so v1.2.0_101 and higher
            // are newer and the cases at or below it are not.
            Assert.Equal("RECSERVER_v1.2.0_100", CommonLib.Control.NVRUtil.GetVersion());
            // The v9 release comes first and the case's release last, so the offer must follow the
            // last line, not the highest version.
            using (new UpdateServer(Release("v9.0.0_1"), Release(version)))
            {
                // Answers No to the offer, so no download starts; Clear drops the answer when no
                // question was asked.
                desktop.Answers.Enqueue(DialogResult.No);
                List<string> seen = CheckNow();
                if (offered)
                    Assert.Equal(new[] { ClassDefine.GetMessage(53), ClassDefine.GetMessage(87) }, seen);
                else
                    Assert.Equal(new[] { ClassDefine.GetMessage(99) }, seen);
                desktop.Answers.Clear();
            }
        }

        /// <summary>A server that ignores the range sends the whole file, which then replaces the part.</summary>
        [Theory]
        [InlineData(UpdateServer.Webfs)]
        [InlineData(UpdateServer.NoRanges)]
        public void A_forced_cached_release_resumes_its_download_and_runs_the_installer_without_asking(string program)
        {
            using (new UpdateServer(program, new[] { Release("v1.3.0_200", "Y", "Y") }))
            {
                byte[] installer = File.ReadAllBytes(Path.Combine(UpdateServer.Folder, "setup.exe"));
                // Leaves the first half of the installer as a partial download. After the check,
                // the file must equal the whole installer, whether the server sent the rest as a
                // range or sent the full file.
                File.WriteAllBytes(Path.Combine(download, "setup.exe"), installer.Take(installer.Length / 2).ToArray());

                List<string> seen = CheckNow();
                Assert.Equal(new[] { ClassDefine.GetMessage(94) + Environment.NewLine + ClassDefine.GetMessage(95) + Environment.NewLine + ClassDefine.GetMessage(96) }, seen);
                Assert.Equal(installer, File.ReadAllBytes(Path.Combine(download, "setup.exe")));
                // Waits for the setup.ran file in the download folder, which the test takes as the
                // sign that the installer ran.
                WaitFor(() => File.Exists(Path.Combine(download, "setup.ran")));
                Assert.Equal("v1.3.0_200", MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, "DownloadVersion"));
                Assert.Equal(download + "\\note.txt", MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, "LastReleaseNote"));
            }
        }

        [Fact]
        public void Update_tab_apply_writes_the_schedule_and_opening_the_tab_reads_each_cycle_back()
        {
            try
            {
                desktop.Apply("TabPage_Update", () =>
                {
                    desktop.Form.checkBoxUse.Checked = true;
                    desktop.Form.radioButtonCycle2.Checked = true;
                    // Index 3 is stored as CheckValue1 4, and 04:30:15 as 043015, as the assertion
                    // below reads back.
                    desktop.Form.comboBoxValue.SelectedIndex = 3;
                    desktop.Form.dateTimeValue.Value = new DateTime(2008, 4, 11, 4, 30, 15);
                });
                Assert.Equal(new[] { "Y", "2", "4", "043015" }, Array.ConvertAll(new[] { "AutoCheck", "CheckCycle", "CheckValue1", "CheckValue2" },
                    key => MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, key)));

                // Reads the INI back into the tab; cycle 2 with value 4 must show message 26 in
                // the combo.
                desktop.Call("LoadUpdateSettingFromMSInfo");
                Assert.True(desktop.Form.radioButtonCycle2.Checked);
                Assert.Equal(ClassDefine.GetMessage(26), desktop.OnWindow(() => desktop.Form.comboBoxValue.Text));
                Assert.Equal(new TimeSpan(4, 30, 15), desktop.Form.dateTimeValue.Value.TimeOfDay);

                // Cycle 3 with value 17 must show the number followed by message 92.
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckCycle", "3");
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckValue1", "17");
                desktop.Call("LoadUpdateSettingFromMSInfo");
                Assert.True(desktop.Form.radioButtonCycle3.Checked);
                Assert.Equal("17 " + ClassDefine.GetMessage(92), desktop.OnWindow(() => desktop.Form.comboBoxValue.Text));

                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckCycle", "1");
                desktop.Call("LoadUpdateSettingFromMSInfo");
                Assert.True(desktop.Form.radioButtonCycle1.Checked);
                // Cycle 1 takes no value, so the combo must be disabled.
                Assert.False(desktop.Form.comboBoxValue.Enabled);
            }
            finally
            {
                // Turns automatic checks off again, so the timer cannot start a check during other
                // tests.
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "AutoCheck", "N");
            }
        }

        [Theory]
        [InlineData("Y", 1, 0, 0, true)]
        [InlineData("N", 1, 0, 0, false)]
        [InlineData("Y", 1, 0, 2, false)]
        [InlineData("Y", 2, 0, 0, true)]
        [InlineData("Y", 2, 1, 0, false)]
        [InlineData("Y", 3, 0, 0, true)]
        [InlineData("Y", 3, 1, 0, false)]
        public void Timer_starts_one_check_at_the_configured_day_and_minute(string autoCheck, int cycle, int dayOffset, int minuteOffset, bool starts)
        {
            // Past second 50 the test sleeps into the next minute, so the minute captured below
            // still matches when the ticks run. For example, at second 55 it sleeps 6 s.
            if (DateTime.Now.Second > 50)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            DateTime now = DateTime.Now;
            // Cycle 2 takes a weekday from 1 to 7 with Sunday as 1: with offset 1 on a Saturday,
            // (6 + 1) % 7 + 1 gives 1, which is tomorrow. Other cycles take the day of the month,
            // and Day % 28 + 1 is never today; day 28 gives 1 and day 5 gives 6.
            int day = cycle == 2 ? ((int)now.DayOfWeek + dayOffset) % 7 + 1 : dayOffset == 0 ? now.Day : now.Day % 28 + 1;
            try
            {
                // Clearing the last run lets the first tick start a check. The single expected
                // message then shows that the second tick started no second one.
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "LastCheckCycle", "");
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckCycle", cycle.ToString());
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckValue1", day.ToString());
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "CheckValue2", now.AddMinutes(minuteOffset).ToString("HHmm00"));
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "AutoCheck", autoCheck);
                desktop.Call("timerCycle_Tick", null, EventArgs.Empty);
                desktop.Call("timerCycle_Tick", null, EventArgs.Empty);
                Thread thread = desktop.Get<Thread>("m_thHTTPServer");
                // The thread field may be null when no check was started.
                WaitFor(() => thread == null || !thread.IsAlive, 60000);

                Assert.Equal(starts ? now.ToString("yyyyMMddHHmm00") : "", MSInfoManager.IniReadValue(MSInfoManager.UpdateSession, "LastCheckCycle"));
                Assert.Equal(starts ? new[] { ClassDefine.GetMessage(21) } : new string[0], desktop.TakeSeen());
            }
            finally
            {
                MSInfoManager.IniWriteValue(MSInfoManager.UpdateSession, "AutoCheck", "N");
            }
        }
    }
}
