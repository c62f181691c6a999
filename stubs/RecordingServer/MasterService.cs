// Part of the recording server stand-in: the Master service's side of the settings protocol. It
// answers ServiceManagerApp's REQUESTs on the pipe "Master" with RESPONSEs and EVENTs on the pipe
// "ServiceManager", and keeps what an UPDATE carries in the SettingsStore file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CommonLib;
using DataXmlHelper;
using MSLib.MSInfo;
using PipeLibrary;

namespace RecordingServer
{
    public class MasterService
    {
        public const string StoreFileName = "MasterSettings.xml";
        public const string AnyMac = "00:00:00:00:00:00";
        public const string AnyIp = "0.0.0.0";
        private const string PIPE_MASTER = "Master";
        private const string PIPE_SERVICEMANAGER = "ServiceManager";

        /// <summary>Each object of the protocol: its element, its RESPONSE subcommand and the event after an update.</summary>
        private class SettingObject
        {
            public string Element;
            public SUB_REQ_TYPE Response;
            public SUB_EVENT_TYPE Event;
        }

        private static readonly Dictionary<DEF_NETWORK.REQ_OBJECTTYPE, SettingObject> objects = new Dictionary<DEF_NETWORK.REQ_OBJECTTYPE, SettingObject>
        {
            { DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_STORAGE_NETWORK, new SettingObject { Element = "STORAGENETWORK", Response = SUB_REQ_TYPE.NETWORK, Event = SUB_EVENT_TYPE.CONFIG } },
            { DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_NTP, new SettingObject { Element = "NTPINFO", Response = SUB_REQ_TYPE.NTP, Event = SUB_EVENT_TYPE.CONFIG } },
            { DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_SYSTEM_SETTING, new SettingObject { Element = "SYSTEMSETTING", Response = SUB_REQ_TYPE.SYSTEM, Event = SUB_EVENT_TYPE.CONFIG } },
            { DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_USER, new SettingObject { Element = "USER", Response = SUB_REQ_TYPE.ACCESS, Event = SUB_EVENT_TYPE.ACCESS } },
            { DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_CLIENT_INFO, new SettingObject { Element = "CLIENT_INFO", Response = SUB_REQ_TYPE.CLIENT, Event = SUB_EVENT_TYPE.CLIENT } },
        };

        private readonly string storeFile;

        public MasterService(string storeFile)
        {
            this.storeFile = storeFile;
        }

        /// <summary>Serves until the process is ended; a change of the INI's language is sent as CEGUI_LANGUAGE.</summary>
        public void Run()
        {
            using (NiwPipe pipe = new NiwPipe(PIPE_MASTER, false, 1))
            {
                pipe.OnReceive += bytes => Handle(bytes).ForEach(Send);
                string language = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language");
                while (true)
                {
                    Thread.Sleep(1000);
                    string current = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language");
                    if (current != "" && !current.Equals(language, StringComparison.OrdinalIgnoreCase))
                    {
                        language = current;
                        Send(Message("EVENT", (int)EVENT_TYPE.UPDATE, (int)SUB_EVENT_TYPE.CEGUI_LANGUAGE, null));
                    }
                }
            }
        }

        private static void Send(XElement message)
        {
            NiwPipe.Send(PIPE_SERVICEMANAGER, Encoding.UTF8.GetBytes(message.ToString(SaveOptions.DisableFormatting)), 1000);
        }

        /// <summary>
        /// The RESPONSE to one REQUEST, and after an update the EVENT that follows it. The store is
        /// read anew for each, so that ServiceExecutor's resets reach a running service.
        /// </summary>
        public List<XElement> Handle(byte[] request)
        {
            lock (storeFile)
            {
                XElement settings = SettingsStore.Load(storeFile);
                XElement root = new XMLHelper(request, 0).GetRootElement();
                int command, subcommand;
                SettingObject setting;
                if (root == null || root.Name.LocalName != "REQUEST"
                    || !int.TryParse(XMLHelper.GetAttribute(root, "command"), out command)
                    || !int.TryParse(XMLHelper.GetAttribute(root, "subcommand"), out subcommand)
                    || !objects.TryGetValue((DEF_NETWORK.REQ_OBJECTTYPE)subcommand, out setting))
                    return Refuse(0, 0);

                if (command == (int)DEF_NETWORK.REQ_COMMAND.GET_OBJECT)
                    return new List<XElement> { Message("RESPONSE", (int)REQ_TYPE.REQUEST_GET, (int)setting.Response, Stored(settings, setting)) };

                List<XElement> received = root.Elements(setting.Element).ToList();
                if (command != (int)DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT || received.Count == 0)
                    return Refuse(command == (int)DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT ? REQ_TYPE.REQUEST_SET : 0, setting.Response);

                foreach (XElement element in received)
                {
                    XElement stored = settings.Elements(setting.Element).FirstOrDefault(item => setting.Element != "USER"
                        || (string)item.Attribute("name") == (string)element.Attribute("name"));
                    if (stored == null)
                        return Refuse(REQ_TYPE.REQUEST_SET, setting.Response);
                    foreach (XAttribute attribute in element.Attributes())
                        stored.SetAttributeValue(attribute.Name, attribute.Value);
                }
                SettingsStore.Save(storeFile, settings);

                // The second message gets copies: an element with a parent is copied when added.
                List<XElement> body = Stored(settings, setting);
                return new List<XElement>
                {
                    Message("RESPONSE", (int)REQ_TYPE.REQUEST_SET, (int)setting.Response, body),
                    Message("EVENT", (int)EVENT_TYPE.UPDATE, (int)setting.Event, body),
                };
            }
        }

        private static List<XElement> Refuse(REQ_TYPE command, SUB_REQ_TYPE subcommand)
        {
            XElement response = Message("RESPONSE", (int)command, (int)subcommand, null);
            response.SetAttributeValue("res_code", (int)RES_CODE.REQ_RES_ERR_PARAMETER_NOT_VALID);
            return new List<XElement> { response };
        }

        private static List<XElement> Stored(XElement settings, SettingObject setting)
        {
            List<XElement> elements = settings.Elements(setting.Element).Select(element => new XElement(element)).ToList();
            if (setting.Element == "STORAGENETWORK")
                elements.Add(NicInfoList());
            return elements;
        }

        private static XElement Message(string type, int command, int subcommand, List<XElement> body)
        {
            XElement message = new XElement(type,
                new XAttribute("command", command),
                new XAttribute("subcommand", subcommand),
                new XAttribute("res_code", (int)RES_CODE.REQ_RES_SUCCESS));
            if (body != null)
                message.Add(body);
            return message;
        }

        /// <summary>"Any Address" and each IPv4 address of this machine's network interfaces.</summary>
        private static XElement NicInfoList()
        {
            XElement list = new XElement("NICINFOLIST", NicInfo("Any Address", AnyMac, AnyIp));
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")).ToArray());
                foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        list.Add(NicInfo(nic.Name, mac, address.Address.ToString()));
                }
            }
            return list;
        }

        private static XElement NicInfo(string name, string mac, string ip)
        {
            return new XElement("NICINFO", new XAttribute("nic_name", name), new XAttribute("mac", mac), new XAttribute("ip_addr", ip));
        }
    }
}
