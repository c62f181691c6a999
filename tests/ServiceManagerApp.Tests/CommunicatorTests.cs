/*
 * Checks that the Communicator takes replies sent over the "ServiceManager" pipe with NiwPipe.Send
 * and hands each RESPONSE and EVENT to the matching configurators. Each step waits for the value a
 * reply should set; because replies are handled in arrival order, that wait also proves that every
 * earlier reply has been dealt with. A failure code and text that is not XML must leave state
 * unchanged without stopping the handling of later replies.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using PipeLibrary;
using Xunit;

namespace ServiceManagerApp.Tests
{
    public class CommunicatorTests
    {
        /// <summary>
        /// Checks the condition before each 100 ms sleep, so a condition that is already true
        /// returns at once; after the default 20 s the Assert fails the test.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Thread.Sleep(100);
            }
        }

        private static void Reply(string xml)
        {
            // Each reply must be accepted by the pipe with SUCCESS, or the test fails at that send
            // rather than at a later wait.
            Assert.Equal(PipeErrCode.SUCCESS, NiwPipe.Send("ServiceManager", Encoding.UTF8.GetBytes(xml), 2000));
        }

        [Fact]
        public void Responses_and_events_from_the_pipe_reach_their_configurators_in_order()
        {
            Communicator communicator = new Communicator(new NetworkConfigurator(), new NTPConfigurator(), new UserConfigurator(),
                new SystemSettingConfigurator(), new ClientConfigurator());
            int languageChanges = 0;
            communicator.ntpConfigurator.ChangeEvent += (s, e) => { };
            communicator.clientConfigurator.ChangeEvent += (s, e) => { };
            // The final wait expects two SYSTEMSETTING change events: one from the first EVENT,
            // which carries a SYSTEMSETTING, and one from the bare subcommand 4 EVENT.
            communicator.systemSettingConfigurator.ChangeEvent += (s, e) => languageChanges++;
            try
            {
                Reply("<RESPONSE command=\"1\" subcommand=\"2\" res_code=\"0\"><NTPINFO address=\"a.lan\" cycle_sec=\"3600\"/></RESPONSE>");
                WaitFor(() => communicator.ntpConfigurator.NTPServerAddress == "a.lan");

                // A failure code is dropped; the next reply shows that it was handled first.
                Reply("<RESPONSE command=\"2\" subcommand=\"2\" res_code=\"3\"><NTPINFO address=\"b.lan\"/></RESPONSE>");
                // The listener must survive input that is not XML, which the next reply's wait
                // confirms.
                Reply("not xml");
                Reply("<RESPONSE command=\"2\" subcommand=\"5\" res_code=\"0\"><CLIENT_INFO client_oid=\"MG-3\" is_connect=\"0\"/></RESPONSE>");
                WaitFor(() => communicator.clientConfigurator.ClientOID == "MG-3");
                // Still a.lan, so the b.lan reply with res_code 3 was not applied.
                Assert.Equal("a.lan", communicator.ntpConfigurator.NTPServerAddress);

                // One EVENT can carry elements for several configurators, and each must be updated
                // from it.
                Reply("<EVENT command=\"1\" subcommand=\"1\"><NTPINFO address=\"c.lan\"/><SYSTEMSETTING use_system_restart=\"1\"/></EVENT>");
                WaitFor(() => communicator.systemSettingConfigurator.UseSystemRestart == 1);
                Assert.Equal("c.lan", communicator.ntpConfigurator.NTPServerAddress);

                Reply("<EVENT command=\"1\" subcommand=\"4\"/>");
                WaitFor(() => languageChanges == 2);
            }
            finally
            {
                // Runs in finally so the listener thread stops even when an assert has failed.
                communicator.StopThread();
                communicator.Dispose();
            }
        }
    }
}
