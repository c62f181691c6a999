/*
 * Exercises the settings exchange between SystemControl and the Master service through the shared
 * Communicator. Each test gets the collection's RecordingServer and settles it. It then sends
 * settings with SystemControl's Apply methods and polls the Communicator's configurators until the
 * service's reply has replaced what was sent.
 */
using MSLib.Utility;
using Xunit;
using static ServiceManagerApp.Tests.CommunicatorTests;

namespace ServiceManagerApp.Tests
{
    /// <summary>The settings protocol with the Master service, through SystemControl and Communicator.</summary>
    [Collection("recording server")]
    public class MasterServiceTests
    {
        private const string AnyMac = "00:00:00:00:00:00";
        private readonly SystemControl control;
        private readonly Communicator communicator;

        public MasterServiceTests(RecordingServer server)
        {
            control = server.Control;
            communicator = control.myCommunicator;
            server.Settle();
        }

        [Fact]
        public void Get_fills_each_configurator()
        {
            Assert.Equal("admin", communicator.userConfigurator.admin.name);
            Assert.Equal("user", communicator.userConfigurator.user.name);
            Assert.Equal("Any Address", communicator.networkConfigurator.GetListNic1Info()[0].m_strNIC);
            Assert.True(communicator.networkConfigurator.GetListNic2Info().Count > 1);
        }

        [Fact]
        public void Apply_sends_an_update_that_comes_back_and_outlives_a_restart()
        {
            NTPConfigurator ntp = control.GetNTPConfigurator();
            ntp.SetConf("ntp.test", 0, 7200);
            control.ApplyNtpSetting(ntp);
            WaitFor(() => communicator.ntpConfigurator.NTPServerAddress == "ntp.test");

            NetworkConfigurator network = control.GetNetworkConfigurator();
            network.SetConf(1, AnyMac, "0.0.0.0", AnyMac, AnyMac, 4600);
            control.ApplyNetworkSetting(network);
            // The port goes out as 4600 and the test expects 4602 back, so equality shows the
            // service's reply rather than the value that was sent.
            WaitFor(() => communicator.networkConfigurator.StorageMediaPort == 4602);
            Assert.Equal("0.0.0.0", communicator.networkConfigurator.IpAddress2);

            UserConfigurator users = control.GetUserConfigurator();
            UserProperty sentAdmin = users.admin;
            users.admin.password = Encrypt.EncryptString("Tr7#kLm2@vQ");
            control.ApplyUserSetting(users);
            // This is a reference comparison. The held object is the one that was sent, so
            // inequality shows that a new admin object arrived from the service.
            WaitFor(() => communicator.userConfigurator.admin != sentAdmin);
            Assert.Equal("Tr7#kLm2@vQ", Encrypt.DecryptString(communicator.userConfigurator.admin.password));

            // Blanking the local copy means only a fresh read from the service after the restart
            // can bring the address back.
            communicator.ntpConfigurator.NTPServerAddress = "";
            control.StopService();
            WaitFor(() => RecordingServer.AllAre(System.ServiceProcess.ServiceControllerStatus.Stopped));
            control.StartService();
            // InitialSetting is repeated on every poll, so a request sent before the restarted
            // Master answers is simply asked again.
            WaitFor(() =>
            {
                control.InitialSetting();
                return communicator.ntpConfigurator.NTPServerAddress == "ntp.test";
            });
        }

        [Fact]
        public void Unregister_clears_the_media_gateway()
        {
            // The clear state must be on first; otherwise the later wait for it to turn off would
            // pass without the unregister doing anything.
            WaitFor(() => communicator.clientConfigurator.IsClearEnable);
            control.UnregisterMediaGatewayInfo();
            WaitFor(() => !communicator.clientConfigurator.IsClearEnable);
            Assert.Equal("", communicator.clientConfigurator.ClientOID);
        }
    }
}
