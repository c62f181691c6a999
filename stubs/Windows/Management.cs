// Stand-in for WMI (System.Management), which Mono lacks: answers the Win32_LogicalDisk query of
// ServiceManagerApp with the network file systems mounted on this machine, read from /proc/mounts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Holds one result object's properties, looked up case-insensitively. A name that was never
    /// set makes the indexer throw KeyNotFoundException in this stub, where WMI throws
    /// ManagementException.
    /// </summary>
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(Dictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> value in values)
                properties[value.Key] = value.Value;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private const uint NetworkDrive = 4;
        private static readonly string[] NetworkFileSystems = { "nfs", "nfs4", "cifs", "smbfs", "smb3", "9p", "afs", "ncpfs", "fuse.sshfs" };

        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Win32_LogicalDisk: one object a network mount, DriveType 4, named by a drive letter
        /// from Z: down as network drives are mapped; a WHERE DriveType = N filter is kept.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // This stub answers only the Win32_LogicalDisk class and throws NotSupportedException
            // for any other query, where WMI would answer it.
            if (!Regex.IsMatch(query, @"\bFROM\s+Win32_LogicalDisk\b", RegexOptions.IgnoreCase))
                throw new NotSupportedException("Only Win32_LogicalDisk is answered: " + query);

            // Of a WHERE clause, only a DriveType = N condition is read. Any other condition is
            // ignored here, unlike WMI, which applies the whole clause.
            Match filter = Regex.Match(query, @"\bDriveType\s*=\s*(\d+)", RegexOptions.IgnoreCase);
            List<ManagementObject> disks = new List<ManagementObject>();
            if (filter.Success && uint.Parse(filter.Groups[1].Value) != NetworkDrive)
                return new ManagementObjectCollection(disks);

            char letter = 'Z';
            foreach (string line in File.ReadAllLines("/proc/mounts"))
            {
                string[] fields = line.Split(' ');
                if (fields.Length < 3 || Array.IndexOf(NetworkFileSystems, fields[2]) < 0 || letter < 'A')
                    continue;
                Dictionary<string, object> values = new Dictionary<string, object>();
                values["Name"] = letter + ":";
                values["DeviceID"] = letter + ":";
                values["VolumeName"] = fields[0];
                values["Description"] = "Network Connection";
                values["DriveType"] = NetworkDrive;
                disks.Add(new ManagementObject(values));
                letter--;
            }
            return new ManagementObjectCollection(disks);
        }

        public void Dispose()
        {
        }
    }
}
