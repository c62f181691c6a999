/*
 * Keeps local copies of server-side settings objects (NTP, storage network, two user accounts,
 * system settings and client connection info) and converts each between its fields and XML. Each
 * configurator builds a REQUEST whose command and subcommand attributes select GET_OBJECT or
 * UPDATE_OBJECT and the object type. UpdateFromXML fills the fields from an XMLHelper and then
 * raises the shared ChangeEvent delegate from the base class, so subscribers must be attached
 * first. SetConf, GetConf and the properties let callers edit values before RequestUpdateToXML
 * serialises them. Clone gives shallow copies, and the Equals overrides each compare a fixed
 * subset of fields.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using CommonLib;
using DataXmlHelper;
using CommonUtil;
using MSLib.MSInfo;

using CommonLib.Control;

using System.Linq;
using System.Xml.Linq;

namespace ServiceManagerApp
{
    #region base
    /// <summary>
    /// Base for the settings objects: parsing does nothing and both request builders return null
    /// unless a subclass overrides them, so code holding a plain Configurator must handle a null
    /// request.
    /// </summary>
    abstract class Configurator : ICloneable
    {
        /// <summary>
        /// Public delegate field that every UpdateFromXML override and UpdateLanguage invoke
        /// directly with (this, null) and no null check; if nothing is assigned the call throws,
        /// and the catch in that method only logs it. MemberwiseClone copies this reference, so a
        /// clone notifies the same subscribers.
        /// </summary>
        public EventHandler ChangeEvent = null;

        public virtual void UpdateFromXML(XMLHelper xml){
        }
        public virtual XMLHelper RequestUpdateToXML(){
            return null;
        }
        public virtual XMLHelper RequestGetToXML(){
            return null;
        }
        /// <summary>
        /// Shallow copy: value fields are duplicated, but reference fields such as the NIC lists or
        /// the admin and user objects are shared with the original until a later UpdateFromXML
        /// swaps in new instances.
        /// </summary>
        public virtual Object Clone(){
            return this.MemberwiseClone();
        }
    }
    #endregion

    #region NTP
    /// <summary>
    /// Holds the NTP fields behind plain get/set properties with no range checks; the constructor
    /// starts every value at zero or an empty string.
    /// </summary>
    class NTPProperty : Configurator
    {
        protected UInt32 storageserver_uid;
        protected String address;
        protected Int32 use_schedule;       // true:default, false:custom
        protected Int32 cycle_sec;

        public UInt32 StorageServerUid
        {
            get { return storageserver_uid; }
            set { this.storageserver_uid = value; }
        }

        public String NTPServerAddress
        {
            get { return address; }
            set { this.address = value; }
        }

        public Int32 UseSchedule
        {
            get { return use_schedule; }
            set { this.use_schedule = value; }
        }

        public Int32 CycleSec
        {
            get { return cycle_sec; }
            set { this.cycle_sec = value; }
        }

        public NTPProperty()
        {
            this.storageserver_uid = 0;                      // 스토리지서버 고유 번호
            this.address = "";                      // NTP Server 주소
            this.use_schedule = 0;                  // TRUE : 매번, FALSE : 매일 동기화
            this.cycle_sec = 0;                     // 동기화 시간
        }
    }
    /// <summary>
    /// Adds comparison, bulk set and get, and the XML round trip for the NTPINFO element.
    /// </summary>
    class NTPConfigurator : NTPProperty
    {
        /// <summary>
        /// Equal only when all four fields match; strings are compared by value, and any object
        /// that is not an NTPConfigurator gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            NTPConfigurator other = obj as NTPConfigurator;
            if (other == null)
                return false;

            if (storageserver_uid == other.storageserver_uid &&
                address == other.address &&
                use_schedule == other.use_schedule &&
                cycle_sec == other.cycle_sec)
                return true;

            return false;
        }



        /// <summary>
        /// Sets address, schedule flag and cycle; storageserver_uid is left as it was.
        /// </summary>
        public void SetConf(String addr, Int32 use, Int32 sec)
        {
            address = addr;
            use_schedule = use;
            cycle_sec = sec;
        }

        /// <summary>
        /// Copies the same three fields from another instance and keeps this instance's
        /// storageserver_uid; a null argument throws.
        /// </summary>
        public void SetConf(NTPConfigurator ntpConfigurator)
        {
            address		    = ntpConfigurator.address;
            use_schedule    = ntpConfigurator.use_schedule;
            cycle_sec	    = ntpConfigurator.cycle_sec;
        }

        /// <summary>
        /// Returns the three editable fields through ref parameters, matching the first SetConf
        /// overload.
        /// </summary>
        public void GetConf(ref String addr, ref Int32 use, ref Int32 sec)
        {
            addr = address;
            use = use_schedule;
            sec = cycle_sec;
        }


        /// <summary>
        /// Reads the NTPINFO child of the root; if it is missing, nothing changes and no
        /// ChangeEvent is raised.
        /// </summary>
        public override void UpdateFromXML(XMLHelper xml)
        {
            try
            {
                XElement root_element = xml.GetRootElement();

                // NTP Info
                XElement ntp_element = root_element.Element("NTPINFO");
                if (ntp_element != null)
                {
                    // Local copy of the uid, so a reply carrying 0 does not overwrite a uid
                    // already set here.
                    UInt32 storageserver_uid = 0;
                    // 스토리지서버 고유 번호
                    storageserver_uid = Convert.ToUInt32(XMLHelper.GetAttribute(ntp_element, "storageserver_uid"));

                    // 값이 존재(1이상) 할때만 업데이트한다.
                    if (storageserver_uid > 0)
                        this.storageserver_uid = storageserver_uid;

                    // NTP Server 주소
                    this.address = XMLHelper.GetAttribute(ntp_element, "address");
                    
                    // TRUE : 매번, FALSE : 매일 동기화
                    this.use_schedule = Convert.ToInt32(XMLHelper.GetAttribute(ntp_element, "use_schedule"));

                    // 동기화 시간
                    this.cycle_sec = Convert.ToInt32(XMLHelper.GetAttribute(ntp_element, "cycle_sec"));

                    // Raised only after all four fields are assigned.
                    ChangeEvent(this, null);
                }
            }
            catch (Exception ex){
                // A non-numeric attribute makes Convert throw partway through, so fields assigned
                // before it keep their new values, later ones keep old values, and ChangeEvent is
                // not raised.
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Builds an UPDATE_OBJECT request for NTP. The NTPINFO node carries the same four
        /// attribute names that UpdateFromXML reads, so values survive a round trip.
        /// </summary>
        public override XMLHelper RequestUpdateToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_NTP);

            root_element.BeginNode("NTPINFO");
            root_element.SetAttribute("storageserver_uid", storageserver_uid);
            root_element.SetAttribute("address", address);
            root_element.SetAttribute("use_schedule", use_schedule);
            root_element.SetAttribute("cycle_sec", cycle_sec);
            
            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[UPDATE_OBJECT] subcommand[NTP]"));

            return root_element;
        }

        /// <summary>
        /// A GET request carries only command and subcommand, with no child node.
        /// </summary>
        public override XMLHelper RequestGetToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.GET_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_NTP);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[GET_OBJECT] subcommand[NTP]"));

            return root_element;
        }
    }
    #endregion

    #region Network
    /// <summary>
    /// Storage network fields. The constructor fills the ports from DEF_PORT and empty strings for
    /// MACs and IPs; the two NIC lists are created once here and are later cleared and refilled in
    /// place.
    /// </summary>
    class NetworkProperty : Configurator
    {
        protected UInt32 storageserver_uid;
        protected Int32 nic_use_count;        // 1:1군 사용, 2:2군 사용, 3:1,2군 사용권장, 널: 설정 값이 없을때
        protected String mac1;                // MAC Address
        protected String ip_addr1;            // IP Address1
        protected String mac2;                // MAC Address2
        protected String ip_addr2;            // IP Address2
        protected Int32 master_control_port;
        protected Int32 storage_control_port;
        protected Int32 storage_media_port;
        protected Int32 storage_remote_port;
        protected Int32 reserved_port;

        
        /// <summary>
        /// Filled by UpdateFromXML: the "Any Address" entry first if present, then one entry per
        /// address of each matching local interface, then any reported NIC whose IP is not yet
        /// listed.
        /// </summary>
        protected List<NicInfo> lst_nic1_info = new List<NicInfo>();
        /// <summary>
        /// Every NICINFO entry from the last reply, in document order.
        /// </summary>
        protected List<NicInfo> lst_nic2_info = new List<NicInfo>();
        
        public UInt32 StorageServerUid
        {
            get { return storageserver_uid; }
            set { this.storageserver_uid = value; }
        }

        public Int32 NicUseCount
        {
            get { return nic_use_count; }
            set { this.nic_use_count = value; }
        }

        public String MacAddress1
        {
            get { return mac1; }
            set { this.mac1 = value; }
        }

        public String IpAddress1
        {
            get { return ip_addr1; }
            set { this.ip_addr1 = value; }
        }

        public String MacAddress2
        {
            get { return mac2; }
            set { this.mac2 = value; }
        }

        public String IpAddress2
        {
            get { return ip_addr2; }
            set { this.ip_addr2 = value; }
        }

        public Int32 MasterControlPort
        {
            get { return master_control_port; }
            set { this.master_control_port = value; }
        }

        public Int32 StorageControlPort
        {
            get { return storage_control_port; }
            set { this.storage_control_port = value; }
        }

        public Int32 StorageMediaPort
        {
            get { return storage_media_port; }
            set { this.storage_media_port = value; }
        }

        public Int32 StorageRemotePort
        {
            get { return storage_remote_port; }
            set { this.storage_remote_port = value; }
        }

        public Int32 ReservedPort
        {
            get { return reserved_port; }
            set { this.reserved_port = value; }
        }

        public NetworkProperty()
        {
            this.storageserver_uid = 0;                      // 스토리지서버 고유 번호
            nic_use_count = 0;
            mac1 = "";
            ip_addr1 = "";
            mac2 = "";
            ip_addr2 = "";

            // Default ports that apply until a reply or SetConf replaces them.
            master_control_port = (int)DEF_PORT.MASTER_CONTROL_PORT;
            storage_control_port = (int)DEF_PORT.STORAGE_CONTROL_PORT;
            storage_media_port = (int)DEF_PORT.STORAGE_MEDIA_PORT;
            storage_remote_port = (int)DEF_PORT.STORAGE_REMOTE_PORT;
            reserved_port = (int)DEF_PORT.RESERVED_PORT;
        }
    }
    class NetworkConfigurator : NetworkProperty
    {
        #region Network Configurator
        /// <summary>
        /// Compares the uid, NIC count, both MAC/IP pairs and all five ports; the NIC lists play no
        /// part in equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            NetworkConfigurator other = obj as NetworkConfigurator;
            if (other == null)
                return false;

            if (storageserver_uid == other.storageserver_uid &&
                nic_use_count == other.nic_use_count &&
                mac1 == other.mac1 &&
                mac2 == other.mac2 &&
                master_control_port == other.master_control_port &&
                storage_control_port == other.storage_control_port &&
                storage_media_port == other.storage_media_port &&
                storage_remote_port == other.storage_remote_port &&
                ReservedPort == other.ReservedPort &&
                ip_addr1 == other.ip_addr1 &&
                ip_addr2 == other.ip_addr2)
                return true;

            return false;
        }



        /// <summary>
        /// Takes one base port and derives the other four from it, so the five ports always form a
        /// consecutive block after this call; storageserver_uid is not changed.
        /// </summary>
        public void SetConf(Int32 count, String mac1, String ip_addr1, String mac2, String ip_addr2, Int32 port)
        {
            nic_use_count = count;
            this.mac1 = mac1;
            this.ip_addr1 = ip_addr1;
            this.mac2 = mac2;
            this.ip_addr2 = ip_addr2;
            this.master_control_port = port;
            // Example: port 5000 gives control 5001, media 5002, remote 5003 and reserved 5004.
            this.storage_control_port = port + 1;
            this.storage_media_port = port + 2;
            this.storage_remote_port = port + 3;
            this.reserved_port = port + 4;
        }

        /// <summary>
        /// Copies every scalar field except storageserver_uid; the NIC lists are neither copied nor
        /// shared.
        /// </summary>
        public void SetConf(NetworkConfigurator network)
        {
            nic_use_count = network.nic_use_count;
            mac1 = network.mac1;
            ip_addr1 = network.ip_addr1;
            mac2 = network.mac2;
            ip_addr2 = network.ip_addr2;
            master_control_port = network.master_control_port;
            storage_control_port = network.storage_control_port;
            storage_media_port = network.storage_media_port;
            storage_remote_port = network.storage_remote_port;
            reserved_port = network.reserved_port;
        }

        /// <summary>
        /// Only the master port is returned, because the first SetConf overload rebuilds the other
        /// four from it.
        /// </summary>
        public void GetConf(ref Int32 count, ref String mac1, ref String ip_addr1, ref String mac2, ref String ip_addr2, ref Int32 port)
        {
            count = nic_use_count;
            mac1 = this.mac1;
            ip_addr1 = this.ip_addr1;
            mac2 = this.mac2;
            ip_addr2 = this.ip_addr2;
            port = master_control_port;
        }

        /// <summary>
        /// Returns the live list object, so a caller holding it sees the contents change on the
        /// next UpdateFromXML.
        /// </summary>
        public List<NicInfo> GetListNic1Info()
        {
            return lst_nic1_info;
        }

        public List<NicInfo> GetListNic2Info()
        {
            return lst_nic2_info;
        }

        /// <summary>
        /// Parses STORAGENETWORK into the scalar fields and then rebuilds both NIC lists from
        /// NICINFOLIST combined with the local machine's interfaces. If STORAGENETWORK is missing,
        /// nothing changes and no event is raised.
        /// </summary>
        public override void UpdateFromXML(XMLHelper xml)
        {
            try
            {
                XElement root_element = xml.GetRootElement();

                // Network Info
                XElement network_element = root_element.Element("STORAGENETWORK");
                if (network_element != null)
                {
                    // As in NTP, a uid of 0 in the reply keeps the current value.
                    UInt32 storageserver_uid = 0;
                    // 스토리지서버 고유 번호
                    storageserver_uid = Convert.ToUInt32(XMLHelper.GetAttribute(network_element, "storageserver_uid"));

                    // 값이 존재(1이상) 할때만 업데이트한다.
                    if (storageserver_uid > 0)
                        this.storageserver_uid = storageserver_uid;

                    // NIC 사용 개수
                    this.nic_use_count = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "nic_use_count"));

                    // MAC Address1
                    this.mac1 = XMLHelper.GetAttribute(network_element, "mac1");

                    // IP Address 1
                    this.ip_addr1 = XMLHelper.GetAttribute(network_element, "ip_addr1");

                    // MAC Address 2
                    this.mac2 = XMLHelper.GetAttribute(network_element, "mac2");

                    // IP Address 2
                    this.ip_addr2 = XMLHelper.GetAttribute(network_element, "ip_addr2");

                    // Port : 4505
                    this.master_control_port = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "master_control_port"));

                     // Port : 4506
                    this.storage_control_port = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "storage_control_port"));

                     // Port : 4507
                    this.storage_media_port = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "storage_media_port"));

                    // Port : 4508
                    this.storage_remote_port = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "storage_remote_port"));

                    // Port : 4509
                    this.reserved_port = Convert.ToInt32(XMLHelper.GetAttribute(network_element, "reserved_port"));

                    
                    // nif info
                    lst_nic1_info.Clear();
                    // Both lists are emptied before NICINFOLIST is looked up, so a reply without
                    // it leaves them empty.
                    lst_nic2_info.Clear();

                    // NICINFOLIST is read from the root as a sibling of STORAGENETWORK, not from
                    // inside it.
                    XElement nic_list_element = root_element.Element("NICINFOLIST");
                    if (nic_list_element != null)
                    {
                        // Interfaces of the machine running this code; only these supply the
                        // per-address entries added to the first list.
                        NetworkInterface[] localInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                        NicInfo nicinfo;
                        foreach (XElement info in nic_list_element.Elements("NICINFO"))
                        {
                            nicinfo = new NicInfo();
                            nicinfo.m_strNIC = XMLHelper.GetAttribute(info, "nic_name");
                            nicinfo.m_strMACAddress = XMLHelper.GetAttribute(info, "mac");
                            nicinfo.m_strIPAddress = XMLHelper.GetAttribute(info, "ip_addr");

                            // Every reported NIC goes into the second list, including "Any
                            // Address".
                            lst_nic2_info.Add(nicinfo);
                        }


                        // The "Any Address" entry is placed first in the first list; it is the
                        // same object as in the second list, not a copy.
                        NicInfo anyInfo = lst_nic2_info.Where(info => info.m_strNIC.Equals("Any Address")).FirstOrDefault();
                        if (anyInfo != null)
                            lst_nic1_info.Add(anyInfo);


                        foreach (NetworkInterface localInterface in localInterfaces)
                        {
                            // PhysicalAddress.ToString gives uppercase hex digits without
                            // separators; this inserts colons so the result can be compared with
                            // the reported MAC strings.
                            string mac = ConvertToMACAddressFormat(localInterface.GetPhysicalAddress().ToString());
                            
                            // Matching is plain string equality, so a reported MAC in another case
                            // or with other separators never matches.
                            string name = lst_nic2_info.Where(info => info.m_strMACAddress == mac).Select(info => info.m_strNIC).FirstOrDefault();
                            // An interface counts only if a reported NIC with a non-empty name has
                            // its MAC and the interface is Up.
                            if (name != null && name != "" && localInterface.OperationalStatus == OperationalStatus.Up)
                            {                                
                                // One entry per unicast address, IPv4 and IPv6 alike, each
                                // labelled with the reported NIC name.
                                foreach (UnicastIPAddressInformation unicastAddress in localInterface.GetIPProperties().UnicastAddresses)
                                {
                                    NicInfo info = new NicInfo();
                                    info.m_strNIC = name;
                                    info.m_strMACAddress = mac;
                                    info.m_strIPAddress = unicastAddress.Address.ToString();

                                    lst_nic1_info.Add(info);
                                }
                            }
                        }

                        // Reported NICs whose IP is not already in the first list are appended, so
                        // the first list has no two entries with the same IP from this pass.
                        foreach (NicInfo nic2Info in lst_nic2_info)
                        {
                            if (nic2Info.m_strNIC.Equals("Any Address") == false)
                            {
                                NicInfo nicInfo = lst_nic1_info.Where(info => info.m_strIPAddress.Equals(nic2Info.m_strIPAddress)).FirstOrDefault();
                                if (nicInfo == null)
                                    lst_nic1_info.Add(nic2Info);
                            }
                        }
                    }

                    // Raised once, after the scalar fields and both lists are final.
                    ChangeEvent(this, null);
                }
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Sends only the scalar fields; the NIC lists are never serialised.
        /// </summary>
        public override XMLHelper RequestUpdateToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_STORAGE_NETWORK);

            root_element.BeginNode("STORAGENETWORK");
            root_element.SetAttribute("storageserver_uid", storageserver_uid);
            root_element.SetAttribute("nic_use_count", nic_use_count);
            root_element.SetAttribute("mac1", mac1);
            root_element.SetAttribute("ip_addr1", ip_addr1);
            root_element.SetAttribute("mac2", mac2);
            root_element.SetAttribute("ip_addr2", ip_addr2);
            root_element.SetAttribute("master_control_port", master_control_port);
            root_element.SetAttribute("storage_control_port", storage_control_port);
            root_element.SetAttribute("storage_media_port", storage_media_port);
            root_element.SetAttribute("storage_remote_port", storage_remote_port);
            root_element.SetAttribute("reserved_port", reserved_port);
            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[UPDATE_OBJECT] subcommand[STORAGE_NETWORK]"));

            return root_element;
        }

        public override XMLHelper RequestGetToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.GET_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_STORAGE_NETWORK);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[GET_OBJECT] subcommand[STORAGE_NETWORK]"));

            return root_element;
        }

        /// <summary>
        /// Inserts a colon after every second character. Returns an empty string for null or empty
        /// input, for example an interface with no hardware address.
        /// </summary>
        private String ConvertToMACAddressFormat(String source)
        {
            if (source == null || source.Length < 1)
                return "";

            // i counts the colons already inserted: j steps through positions in the original text
            // and j + i is the same spot in the growing string. Example: "001122334455" becomes
            // "00:11:22:33:44:55", and the loop stops when j reaches 12.
            for (int i = 0, j = 2; j < (source.Length - i); j += 2)
            {
                source = source.Insert(j + i++, ":");
            }

            return source;
        }
        #endregion
    }
    #endregion

    #region User
    /// <summary>
    /// Plain record of one account with public fields and no Configurator base; the constructor
    /// gives zeros and empty strings.
    /// </summary>
    class UserProperty
    {
        public UInt32 user_uid;
        public string name;
        public string description;
        public int depth_l;
        public UInt32 parent_l_uid;
        public string password;
        public string phone;
        public string email;

        public UserProperty()
        {
            user_uid = 0;
            name = "";
            description = "";
            depth_l = 0;
            parent_l_uid = 0;
            password = "";
            phone = "";
            email = "";
        }
    }
    /// <summary>
    /// Tracks two accounts, admin and user, which are filled from USER elements and written back
    /// one at a time.
    /// </summary>
    class UserConfigurator : Configurator
    {
        public UserProperty admin = new UserProperty();
        public UserProperty user = new UserProperty();

        /// <summary>
        /// Selects which account RequestUpdateToXML sends; starts as "admin".
        /// </summary>
        public String reqTargetAccount = "admin";

        /// <summary>
        /// Compares only the uid, name and password of both accounts; description, depth, parent,
        /// phone and email are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserConfigurator other = obj as UserConfigurator;
            if (other == null)
                return false;

            if (admin.user_uid == other.admin.user_uid &&
                admin.name == other.admin.name &&
                admin.password == other.admin.password &&
                user.user_uid == other.user.user_uid &&
                user.name == other.user.name &&
                user.password == other.user.password)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a fresh UserProperty from each USER element and keeps it only if it is recognised
        /// as the admin or the user account.
        /// </summary>
        public override void UpdateFromXML(XMLHelper xml)
        {
            try
            {
                XElement root_element = xml.GetRootElement();

                // USER elements are direct children of the root; if there are none, both accounts
                // stay as they were.
                IEnumerable<XElement> users_element = root_element.Elements("USER");
                UserProperty account;
                foreach (XElement user_element in users_element)
                {
                    account = new UserProperty();
                    // 유저 UID
                    account.user_uid = Convert.ToUInt32(XMLHelper.GetAttribute(user_element, "user_uid"));
                    // 유저 이름
                    account.name = XMLHelper.GetAttribute(user_element, "name");
                    // 유저 설명
                    account.description = XMLHelper.GetAttribute(user_element, "description");
                    // 유저 깊이
                    account.depth_l = Convert.ToInt32(XMLHelper.GetAttribute(user_element, "depth_l"));
                    // 유저 상위 유저
                    account.parent_l_uid = Convert.ToUInt32(XMLHelper.GetAttribute(user_element, "parent_l_uid"));
                    // 유저 암호
                    account.password = XMLHelper.GetAttribute(user_element, "password");
                    // 유저 전화번호
                    account.phone = XMLHelper.GetAttribute(user_element, "phone");
                    // 유저 이메일
                    account.email = XMLHelper.GetAttribute(user_element, "email");

                    // The uid test is checked first, so a record with the default admin uid
                    // becomes admin whatever its name; records that are neither admin nor user are
                    // dropped.
                    if (account.user_uid == CommonLib.DEF_NETWORK.DEFAULT_ADMIN_UID || account.name.Equals("admin"))
                    {
                        // A later matching record replaces an earlier one. Replacing the reference
                        // also separates this object from any clone made before.
                        admin = account;
                    }
                    else if (account.name.Equals("user"))
                    {
                        this.user = account;
                    }
                }

                // Raised after the loop even when no USER element was found.
                ChangeEvent(this, null);
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        public override XMLHelper RequestUpdateToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_USER);
            UserProperty req_up;

            // Any value other than "user" selects the admin account.
            if (reqTargetAccount.Equals("user"))
                req_up = user;
            else
                req_up = admin;

            root_element.BeginNode("USER");
            root_element.SetAttribute("user_uid", req_up.user_uid);
            root_element.SetAttribute("name", req_up.name);
            root_element.SetAttribute("description", req_up.description);
            root_element.SetAttribute("depth_l", req_up.depth_l);
            root_element.SetAttribute("password", req_up.password);
            root_element.SetAttribute("parent_l_uid", req_up.parent_l_uid);
            root_element.SetAttribute("phone", req_up.phone);
            root_element.SetAttribute("email", req_up.email);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[UPDATE_OBJECT] subcommand[USER] TargetAccount[{0}]", this.reqTargetAccount));

            return root_element;
        }

        /// <summary>
        /// Requests the user object with no child node.
        /// </summary>
        public override XMLHelper RequestGetToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.GET_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_USER);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[GET_OBJECT] subcommand[USER]"));

            return root_element;
        }
    }
    #endregion


    #region System Setting
    /// <summary>
    /// System setting fields; the language value is filled from the local ini rather than from the
    /// server reply.
    /// </summary>
    class SystemSettingProperty : Configurator
    {
        protected UInt32 storageserver_uid;
        protected Int32 language;
        protected Int32 use_system_restart;
        protected Int32 system_restart_duration;
        protected Int32 system_restart_time;
        
        public UInt32 StorageServerUid
        {
            get { return storageserver_uid; }
            set { this.storageserver_uid = value; }
        }

        public Int32 Language
        {
            get { return language; }
            set { this.language = value; }
        }

        public Int32 UseSystemRestart
        {
            get { return use_system_restart; }
            set { this.use_system_restart = value; }
        }

        public Int32 SystemRestartDuration
        {
            get { return system_restart_duration; }
            set { this.system_restart_duration = value; }
        }

        public Int32 SystemRestartTime
        {
            get { return system_restart_time; }
            set { this.system_restart_time = value; }
        }

        /// <summary>
        /// Sets only the uid and language; the three restart fields keep the default Int32 value of
        /// 0.
        /// </summary>
        public SystemSettingProperty()
        {
            this.storageserver_uid = 0;                      // 스토리지서버 고유 번호
            language = 0;
        }
    }
    class SystemSettingConfigurator : SystemSettingProperty
    {
        /// <summary>
        /// Only the uid and language are compared, so instances that differ only in restart
        /// settings count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            SystemSettingConfigurator other = obj as SystemSettingConfigurator;
            if (other == null)
                return false;

            if (storageserver_uid == other.storageserver_uid &&
                language == other.language)
                return true;

            return false;
        }

        /// <summary>
        /// Sets language and the three restart fields; storageserver_uid is not touched.
        /// </summary>
        public void SetConf(Int32 lang, Int32 use_restart, Int32 restart_duration, Int32 restart_time)
        {
            language = lang;
            use_system_restart = use_restart;
            system_restart_duration = restart_duration;
            system_restart_time = restart_time;
        }

        public void SetConf(SystemSettingConfigurator systemSettingConfigurator)
        {
            language = systemSettingConfigurator.language;
            use_system_restart = systemSettingConfigurator.use_system_restart;
            system_restart_duration = systemSettingConfigurator.system_restart_duration;
            system_restart_time = systemSettingConfigurator.system_restart_time;
        }

        /// <summary>
        /// Returns the same four values that the first SetConf overload takes.
        /// </summary>
        public void GetConf(ref Int32 lang, ref Int32 use_restart, ref Int32 restart_duration, ref Int32 restart_time)
        {
            lang = language;
            use_restart = use_system_restart;
            restart_duration = system_restart_duration;
            restart_time = system_restart_time;
        }

        /// <summary>
        /// Reads SYSTEMSETTING for the uid and restart settings; if the element is missing, nothing
        /// changes and no event is raised.
        /// </summary>
        public override void UpdateFromXML(XMLHelper xml)
        {
            try
            {
                XElement root_element = xml.GetRootElement();

                // System Info
                XElement sys_element = root_element.Element("SYSTEMSETTING");
                if (sys_element != null)
                {
                    UInt32 storageserver_uid = 0;
                    // 스토리지서버 고유 번호
                    storageserver_uid = Convert.ToUInt32(XMLHelper.GetAttribute(sys_element, "storageserver_uid"));

                    // 값이 존재(1이상) 할때만 업데이트한다.
                    if (storageserver_uid > 0)
                        this.storageserver_uid = storageserver_uid;

                    // Language comes from the "Language" key of the common ini section through
                    // GetLangID; any language attribute in the reply is not read.
                    language = GetLangID(MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language"));
                    // These three conversions throw on non-numeric text, leaving language already
                    // updated and ChangeEvent not raised.
                    use_system_restart		 = Convert.ToInt32(XMLHelper.GetAttribute(sys_element, "use_system_restart"));
                    system_restart_duration	 = Convert.ToInt32(XMLHelper.GetAttribute(sys_element, "system_restart_duration"));
                    system_restart_time		 = Convert.ToInt32(XMLHelper.GetAttribute(sys_element, "system_restart_time"));

                    ChangeEvent(this, null);
                }
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// The language sent is the ini-derived index, so a server update carries whatever the
        /// local ini held at the last read.
        /// </summary>
        public override XMLHelper RequestUpdateToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_SYSTEM_SETTING);

            root_element.BeginNode("SYSTEMSETTING");
            root_element.SetAttribute("storageserver_uid", storageserver_uid);
            root_element.SetAttribute("language", language);
            root_element.SetAttribute("use_system_restart", use_system_restart);
            root_element.SetAttribute("system_restart_duration", system_restart_duration);
            root_element.SetAttribute("system_restart_time", system_restart_time);
            
            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[UPDATE_OBJECT] subcommand[SYSTEM_SETTING]"));

            return root_element;
        }

        public override XMLHelper RequestGetToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.GET_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_SYSTEM_SETTING);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[GET_OBJECT] subcommand[SYSTEM_SETTING]"));

            return root_element;
        }

        /// <summary>
        /// Re-reads only the ini language and raises ChangeEvent without touching the other fields;
        /// failures are logged like in UpdateFromXML.
        /// </summary>
        public void UpdateLanguage()
        {
            try
            {
                language = GetLangID(MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language"));

                ChangeEvent(this, null);
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Maps a language name to its position in arrTag; the match ignores case.
        /// </summary>
        private Int32 GetLangID(String language)
        {
            String lang = null;

            String[] arrTag = {	
				"none",			// 0
				"chinese",		// 1
				"english",		// 2
				"french",		// 3
				"german",		// 4
				"italian",		// 5
				"japanese",		// 6
				"korean",		// 7
				"russian",		// 8
				"spanish",		// 9
				"turkish",		// 10
				"polish",		// 11
				"czech",		// 12
				"serbian",		// 13
				"romanian",		// 14
				"portuguese",	// 15
				"dutch",		// 16
				"croatian",		// 17
				"hungarian",	// 18
				"greek",		// 19
				"bulgarian",	// 20
				"sweden",		// 21
				"denmark",		// 22
				"norway",		// 23
				"finland",		// 24
				"taiwanese",	// 25
			};

            // A null or empty name falls back to LANGUAGE_TYPE.ENGLISH.
            if (language == null || language == "")
                return (int)LANGUAGE_TYPE.ENGLISH;

            // Example: "Korean" becomes "korean", which sits at index 7.
            lang = language.ToLower();

            // A name not in the table also falls back to English instead of IndexOf's -1.
            if (false == arrTag.Contains<String>(lang))
                return (int)LANGUAGE_TYPE.ENGLISH;

            List<String> list = new List<string>(arrTag);

            // The index is the position in arrTag as listed in the array literal above.
            return list.IndexOf(lang);
        }
    }
    #endregion


    #region Client
    /// <summary>
    /// Client connection state: clientOID and isConnect come from the server, and isClearEnable is
    /// worked out from them.
    /// </summary>
    class ClientProperty : Configurator
    {
        protected string clientOID;
        protected Int32 isConnect;
        protected bool isClearEnable;

        public string ClientOID
        {
            get { return clientOID; }
            set { this.clientOID = value; }
        }
        public Int32 IsConnect
        {
            get { return isConnect; }
            set { this.isConnect = value; }
        }
        public bool IsClearEnable
        {
            get { return isClearEnable; }
            set { this.isClearEnable = value; }
        }

        public ClientProperty()
        {
            clientOID = "";
            isConnect = 0;
            isClearEnable = false;
        }
    }
    /// <summary>
    /// Adds parsing of CLIENT_INFO and a request that sends the client OID.
    /// </summary>
    class ClientConfigurator : ClientProperty
    {
        /// <summary>
        /// Equality depends on isClearEnable alone; the OID and connection flag are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClientConfigurator other = obj as ClientConfigurator;
            if (other == null)
                return false;

            if (isClearEnable == other.isClearEnable)
                return true;

            return false;
        }

        /// <summary>
        /// Reads client_oid and is_connect from CLIENT_INFO, then works out isClearEnable; a
        /// missing element leaves everything unchanged with no event.
        /// </summary>
        public override void UpdateFromXML(XMLHelper xml)
        {
            try
            {
                XElement root_element = xml.GetRootElement();

                XElement client_element = root_element.Element("CLIENT_INFO");
                if (client_element != null)
                {
                    this.clientOID = XMLHelper.GetAttribute(client_element, "client_oid");
                    this.isConnect = Convert.ToInt32(XMLHelper.GetAttribute(client_element, "is_connect"));

                    // True only for a known client that is not connected. Example: OID "x" with
                    // is_connect 0 gives true; is_connect 1 or an empty OID gives false.
                    if (this.clientOID != "" && this.isConnect == 0)
                        this.isClearEnable = true;
                    else
                        this.isClearEnable = false;

                    ChangeEvent(this, null);
                }
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::UpdateFromXML] exception : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Sends only client_oid in the CLIENT_INFO node; the connection flag and isClearEnable
        /// stay local.
        /// </summary>
        public override XMLHelper RequestUpdateToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.UPDATE_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_CLIENT_INFO);

            root_element.BeginNode("CLIENT_INFO");
            root_element.SetAttribute("client_oid", this.clientOID);
            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[UPDATE_OBJECT] subcommand[CLIENT_INFO]"));

            return root_element;
        }

        /// <summary>
        /// GET request for client info with no child node.
        /// </summary>
        public override XMLHelper RequestGetToXML()
        {
            XMLHelper root_element = new XMLHelper("REQUEST");
            root_element.SetAttribute("command", (Int32)CommonLib.DEF_NETWORK.REQ_COMMAND.GET_OBJECT);
            root_element.SetAttribute("subcommand", (Int32)CommonLib.DEF_NETWORK.REQ_OBJECTTYPE.SUB_OBJECT_CLIENT_INFO);

            NVRUtil.OutputDebugString(String.Format("[ServiceManagerApp] make request  command[GET_OBJECT] subcommand[CLIENT_INFO]"));

            return root_element;
        }
    }
    #endregion

}
