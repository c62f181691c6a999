// Stand-in for the maker's MSLib helpers, which these machines lack: the debug log's end and the
// last native error code. Only the members ServiceManagerApp calls.
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MSLib.Diagnostics
{
    public static class NIWDebug
    {
        /// <summary>Ends the program's debug log: writes out what the listeners still hold.</summary>
        public static void EndLogFunc()
        {
            Trace.Flush();
        }
    }
}

namespace MSLib.MSHandle
{
    public static class Win32API
    {
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }
    }
}
