// Part of the recording server stand-in: the Master service's settings, kept in one XML file beside
// it in the elements of the settings protocol, with defaults on first start.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonLib;
using CommonUtil;
using MSLib.Utility;

namespace RecordingServer
{
    public static class SettingsStore
    {
        public const string DefaultAdminPassword = "admin";
        public const string DefaultUserPassword = "user";

        public static XElement Defaults()
        {
            return new XElement("SETTINGS",
                new XElement("STORAGENETWORK",
                    new XAttribute("storageserver_uid", 1),
                    new XAttribute("nic_use_count", 1),
                    new XAttribute("mac1", MasterService.AnyMac),
                    new XAttribute("ip_addr1", MasterService.AnyIp),
                    new XAttribute("mac2", MasterService.AnyMac),
                    new XAttribute("ip_addr2", MasterService.AnyIp),
                    new XAttribute("master_control_port", (int)DEF_PORT.MASTER_CONTROL_PORT),
                    new XAttribute("storage_control_port", (int)DEF_PORT.STORAGE_CONTROL_PORT),
                    new XAttribute("storage_media_port", (int)DEF_PORT.STORAGE_MEDIA_PORT),
                    new XAttribute("storage_remote_port", (int)DEF_PORT.STORAGE_REMOTE_PORT),
                    new XAttribute("reserved_port", (int)DEF_PORT.RESERVED_PORT)),
                new XElement("NTPINFO",
                    new XAttribute("storageserver_uid", 1),
                    new XAttribute("address", "pool.ntp.org"),
                    new XAttribute("use_schedule", 1),
                    new XAttribute("cycle_sec", 86400)),
                new XElement("SYSTEMSETTING",
                    new XAttribute("storageserver_uid", 1),
                    new XAttribute("language", (int)LANGUAGE_TYPE.ENGLISH),
                    new XAttribute("use_system_restart", 0),
                    new XAttribute("system_restart_duration", 0),
                    new XAttribute("system_restart_time", 0)),
                new XElement("CLIENT_INFO",
                    new XAttribute("client_oid", "MG-0001"),
                    new XAttribute("is_connect", 0)),
                User(DEF_NETWORK.DEFAULT_ADMIN_UID, "admin", "Administrator", 0, 0, DefaultAdminPassword),
                User(DEF_NETWORK.DEFAULT_ADMIN_UID + 1, "user", "Operator", 1, DEF_NETWORK.DEFAULT_ADMIN_UID, DefaultUserPassword));
        }

        private static XElement User(uint uid, string name, string description, int depth, uint parent, string password)
        {
            return new XElement("USER",
                new XAttribute("user_uid", uid),
                new XAttribute("name", name),
                new XAttribute("description", description),
                new XAttribute("depth_l", depth),
                new XAttribute("password", Encrypt.EncryptString(password)),
                new XAttribute("parent_l_uid", parent),
                new XAttribute("phone", ""),
                new XAttribute("email", ""));
        }

        public static XElement Load(string file)
        {
            if (!File.Exists(file))
                Save(file, Defaults());
            return XElement.Load(file);
        }

        public static void Save(string file, XElement settings)
        {
            settings.Save(file);
        }

        public static void Reset(string file)
        {
            Save(file, Defaults());
        }

        public static void ResetAdminPassword(string file)
        {
            XElement settings = Load(file);
            XElement admin = settings.Elements("USER").First(user => (string)user.Attribute("name") == "admin");
            admin.SetAttributeValue("password", Encrypt.EncryptString(DefaultAdminPassword));
            Save(file, settings);
        }
    }
}
