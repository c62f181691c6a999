// Stand-in for the maker's CommonLib.Control, which these machines lack: a network card entry and
// the debug output, version and model of the installed server. Only the members the program calls.
using System;
using System.Diagnostics;
using MSLib.MSInfo;

namespace CommonLib.Control
{
    public class NicInfo
    {
        public string m_strNIC = "";
        public string m_strMACAddress = "";
        public string m_strIPAddress = "";
    }

    public static class NVRUtil
    {
        public const int DBG_LEVEL_ERROR = 2;

        public static void OutputDebugString(string message)
        {
            Debug.WriteLine(message);
        }

        public static void OutputDebugString(int level, object sender, string message)
        {
            Debug.WriteLine(string.Format("[{0}][{1}] {2}", level, sender, message));
        }

        /// <summary>The installed version, NAME_vMAJOR.MINOR.PATCH_BUILD, from the INI's Common section.</summary>
        public static string GetVersion()
        {
            return MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Version");
        }

        /// <summary>The activated model's name; "" while there is none.</summary>
        public static string GetModelName()
        {
            return MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Model");
        }
    }
}
