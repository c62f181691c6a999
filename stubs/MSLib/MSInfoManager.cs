// Stand-in for the maker's MSLib, which these machines lack: the install folder's settings file
// (MSInfo.ini), shared by ServiceManagerApp and the recording server's stand-ins under Bin/Service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace MSLib.MSInfo
{
    public static class MSInfoManager
    {
        public const string FileName = "MSInfo.ini";
        public static string CommonSession = "Common";
        public static string UpdateSession = "Update";

        private static readonly object fileLock = new object();

        /// <summary>
        /// The install folder: the nearest folder at or above this program's folder that holds
        /// MSInfo.ini, so that the programs under Bin/Service find the same file.
        /// </summary>
        public static string Path
        {
            get
            {
                foreach (string start in new string[] { ProgramFolder, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') })
                {
                    for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    {
                        if (File.Exists(System.IO.Path.Combine(dir.FullName, FileName)))
                            return dir.FullName;
                    }
                }
                return ProgramFolder;
            }
        }

        /// <summary>
        /// The running program's folder. Started by a path with backslashes, Mono takes the part
        /// before the last slash as the base folder, so the entry assembly's own path comes first.
        /// </summary>
        public static string ProgramFolder
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                string location = entry == null ? "" : entry.Location.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                if (System.IO.Path.IsPathRooted(location) && File.Exists(location))
                    return System.IO.Path.GetDirectoryName(location);
                return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            }
        }

        private static string IniFile
        {
            get { return System.IO.Path.Combine(Path, FileName); }
        }

        /// <summary>
        /// Reads a value as Windows' profile functions do: section and key compare without case and
        /// without surrounding spaces; a missing value gives "".
        /// </summary>
        public static string IniReadValue(string section, string key)
        {
            lock (fileLock)
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, section, key);
                if (index < 0)
                    return "";
                string line = lines[index];
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>Writes a value, adding the key or the section where it is missing.</summary>
        public static void IniWriteValue(string section, string key, string value)
        {
            lock (fileLock)
            {
                List<string> lines = ReadLines();
                string entry = key.Trim() + "=" + value;
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    lines[index] = entry;
                }
                else
                {
                    int sectionIndex = FindSection(lines, section);
                    if (sectionIndex < 0)
                    {
                        lines.Add("[" + section.Trim() + "]");
                        lines.Add(entry);
                    }
                    else
                    {
                        int end = sectionIndex + 1;
                        while (end < lines.Count && !lines[end].Trim().StartsWith("["))
                            end++;
                        lines.Insert(end, entry);
                    }
                }
                File.WriteAllLines(IniFile, lines.ToArray());
            }
        }

        private static List<string> ReadLines()
        {
            return File.Exists(IniFile) ? new List<string>(File.ReadAllLines(IniFile)) : new List<string>();
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]")
                    && string.Equals(line.Substring(1, line.Length - 2).Trim(), section.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int sectionIndex = FindSection(lines, section);
            if (sectionIndex < 0)
                return -1;
            for (int i = sectionIndex + 1; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
