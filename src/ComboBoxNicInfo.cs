namespace ServiceManagerApp
{
    /// <summary>
    /// One entry of the NIC combo boxes. They bind DisplayMember and ValueMember to these names,
    /// and binding needs properties.
    /// </summary>
    class ComboBoxNicInfo
    {
        public string strIPAddress { get; set; }
        public string strMACAddress { get; set; }
        public string strNICName { get; set; }
        public string strDisplayName { get; set; }
    }
}
