/*
 * Checks how each configurator builds requests and reads replies without any pipe. Requests are
 * turned into bytes and parsed again to see what would be sent, and replies are made from literal
 * XML. Each case counts ChangeEvent calls or inspects properties to show which fields a reply may
 * overwrite and which it keeps.
 */
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DataXmlHelper;
using Xunit;

namespace ServiceManagerApp.Tests
{
    public class ConfiguratorTests
    {
        internal static XMLHelper Reply(string xml)
        {
            return new XMLHelper(Encoding.UTF8.GetBytes(xml), 0);
        }

        private static XElement Sent(XMLHelper request)
        {
            // Parses the request's byte form again, so the asserts see what would go over the wire
            // rather than the object in memory.
            return new XMLHelper(request.XmlToArray(), 0).GetRootElement();
        }

        [Fact]
        public void Ntp_update_request_carries_the_fields_and_a_reply_keeps_a_known_server_id()
        {
            NTPConfigurator ntp = new NTPConfigurator();
            int changes = 0;
            ntp.ChangeEvent += (s, e) => changes++;
            ntp.StorageServerUid = 5;
            ntp.SetConf("time.local", 1, 3600);

            XElement request = Sent(ntp.RequestUpdateToXML());
            Assert.Equal("REQUEST", request.Name.LocalName);
            // Command 2 with subcommand 2 is what the NTP update request is expected to carry.
            Assert.Equal("2", (string)request.Attribute("command"));
            Assert.Equal("2", (string)request.Attribute("subcommand"));
            Assert.Equal("time.local", (string)request.Element("NTPINFO").Attribute("address"));
            // The get request carries the command only, with no NTPINFO body.
            Assert.Null(Sent(ntp.RequestGetToXML()).Element("NTPINFO"));

            ntp.UpdateFromXML(Reply("<RESPONSE><NTPINFO storageserver_uid=\"0\" address=\"ntp.lan\" use_schedule=\"0\" cycle_sec=\"7200\"/></RESPONSE>"));
            // A reply with storageserver_uid 0 must not replace the uid 5 that was already known,
            // while the other fields are taken from it.
            Assert.Equal(5u, ntp.StorageServerUid);
            Assert.Equal("ntp.lan", ntp.NTPServerAddress);
            Assert.Equal(7200, ntp.CycleSec);
            Assert.Equal(1, changes);

            // A reply without NTPINFO changes nothing and raises no event, so the count stays at
            // 1.
            ntp.UpdateFromXML(Reply("<RESPONSE><USER name=\"admin\"/></RESPONSE>"));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void Network_reply_puts_any_address_first_and_appends_server_only_cards()
        {
            NetworkConfigurator network = new NetworkConfigurator();
            network.ChangeEvent += (s, e) => { };
            network.UpdateFromXML(Reply(
                "<RESPONSE><STORAGENETWORK nic_use_count=\"2\" mac1=\"AA:00:00:00:00:01\" ip_addr1=\"10.9.9.9\" master_control_port=\"4600\" storage_control_port=\"4601\"/>" +
                "<NICINFOLIST><NICINFO nic_name=\"far0\" mac=\"AA:00:00:00:00:01\" ip_addr=\"10.9.9.9\"/>" +
                "<NICINFO nic_name=\"Any Address\" mac=\"00:00:00:00:00:00\" ip_addr=\"0.0.0.0\"/>" +
                "<NICINFO nic_name=\"far1\" mac=\"AA:00:00:00:00:02\" ip_addr=\"10.9.9.9\"/></NICINFOLIST></RESPONSE>"));

            Assert.Equal(2, network.NicUseCount);
            Assert.Equal(4600, network.MasterControlPort);
            // The NIC2 list keeps all three cards in reply order.
            Assert.Equal(new[] { "far0", "Any Address", "far1" }, network.GetListNic2Info().Select(n => n.m_strNIC));
            // The NIC1 list is expected to start with Any Address, then far0; far1, which shares
            // far0's IP but not its MAC, is left out.
            Assert.Equal(new[] { "Any Address", "far0" }, network.GetListNic1Info().Select(n => n.m_strNIC));

            // A reply without NICINFOLIST empties both lists, so the lists are replaced rather
            // than merged.
            network.UpdateFromXML(Reply("<RESPONSE><STORAGENETWORK nic_use_count=\"1\"/></RESPONSE>"));
            Assert.Empty(network.GetListNic1Info());
            Assert.Empty(network.GetListNic2Info());
        }

        [Fact]
        public void Network_set_conf_places_the_other_ports_after_the_master_port()
        {
            NetworkConfigurator network = new NetworkConfigurator();
            network.SetConf(1, "m1", "1.1.1.1", "m2", "2.2.2.2", 5000);
            XElement sent = Sent(network.RequestUpdateToXML()).Element("STORAGENETWORK");
            // With master port 5000, reserved_port is expected at 5000 + 4, the last of the ports
            // placed after it.
            Assert.Equal("5004", (string)sent.Attribute("reserved_port"));
            Assert.Equal("2.2.2.2", (string)sent.Attribute("ip_addr2"));
        }

        [Fact]
        public void User_reply_keeps_admin_by_uid_or_name_and_the_request_sends_the_target_account()
        {
            UserConfigurator users = new UserConfigurator();
            users.ChangeEvent += (s, e) => { };
            users.UpdateFromXML(Reply(
                "<RESPONSE><USER user_uid=\"1\" name=\"root\" password=\"p0\"/><USER user_uid=\"7\" name=\"user\" password=\"p1\"/>" +
                "<USER user_uid=\"8\" name=\"guest\" password=\"p2\"/></RESPONSE>"));
            // The admin is matched by uid 1 even though its name is root; the user entry is
            // matched by the name user.
            Assert.Equal("root", users.admin.name);
            Assert.Equal("p1", users.user.password);

            // With no target account set, the update request sends the admin's entry.
            Assert.Equal("p0", (string)Sent(users.RequestUpdateToXML()).Element("USER").Attribute("password"));
            users.reqTargetAccount = "user";
            // Setting reqTargetAccount to user switches the request to uid 7.
            Assert.Equal("7", (string)Sent(users.RequestUpdateToXML()).Element("USER").Attribute("user_uid"));
        }

        [Fact]
        public void Client_can_be_cleared_only_when_known_and_not_connected()
        {
            ClientConfigurator client = new ClientConfigurator();
            client.ChangeEvent += (s, e) => { };
            client.UpdateFromXML(Reply("<RESPONSE><CLIENT_INFO client_oid=\"MG-7\" is_connect=\"0\"/></RESPONSE>"));
            // Clearing is possible only when the oid is known and the client is not connected:
            // MG-7 with is_connect 0 qualifies, is_connect 1 or an empty oid does not.
            Assert.True(client.IsClearEnable);
            client.UpdateFromXML(Reply("<RESPONSE><CLIENT_INFO client_oid=\"MG-7\" is_connect=\"1\"/></RESPONSE>"));
            Assert.False(client.IsClearEnable);
            client.UpdateFromXML(Reply("<RESPONSE><CLIENT_INFO client_oid=\"\" is_connect=\"0\"/></RESPONSE>"));
            Assert.False(client.IsClearEnable);

            client.ClientOID = "MG-9";
            // A ClientOID set directly must be the value sent.
            Assert.Equal("MG-9", (string)Sent(client.RequestUpdateToXML()).Element("CLIENT_INFO").Attribute("client_oid"));
        }
    }
}
