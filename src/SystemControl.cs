/*
 * Controls the recording server's four Windows services and links the settings UI to them. Static
 * helpers use the Service Control Manager through P/Invoke, plus ServiceController and the
 * registry. They read a service's status and start mode, set its start mode, start it, and stop it
 * with a polling wait and a fallback that kills its processes. When IsVista is true, start, stop,
 * setup, language and reset requests go instead as text commands to a separate ServiceExecutor
 * process over a loopback TCP socket, and that process is launched first if its window isn't
 * found. Constructing an instance builds a Communicator whose five configurators all report
 * changes through RefreshEvent, sends the network drive letters to the executor, and may switch
 * the watchdog to automatic and start the services. The Apply* methods push edited configurator
 * copies back through the Communicator, mostly only when they differ from the current ones.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.ServiceProcess;

using System.Management;
using System.IO;

using Microsoft.Win32.SafeHandles;
using System.Diagnostics;

using CommonLib.Control;
using CommonUtil;
using LangLib;
using MSLib;
using MSLib.MSHandle;
using MSLib.MSInfo;
using MSLib.Diagnostics;

namespace ServiceManagerApp
{
	/// <summary>
	/// Static members wrap service and window control, and instance members hold the Communicator
	/// and settings state for the UI that creates this object.
	/// </summary>
	class SystemControl
	{
        public const int SC_MANAGER_ALL_ACCESS = 0xF003F;
        public const int SERVICE_ALL_ACCESS = 0xF01FF;
        public const int SERVICE_QUERY_CONFIG = 0x0001;
        /// <summary>
        /// Passed for the service type and error control arguments of ChangeServiceConfig so that
        /// only the start type is changed.
        /// </summary>
        public const UInt32 SERVICE_NO_CHANGE = 0xffffffff;

        /// <summary>
        /// Control codes for ControlService; this code only sends STOP.
        /// </summary>
        public enum SERVICE_CONTROL : uint
        {
            STOP = 0x00000001,
            PAUSE = 0x00000002,
            CONTINUE = 0x00000003,
            INTERROGATE = 0x00000004,
            SHUTDOWN = 0x00000005,
            PARAMCHANGE = 0x00000006,
            NETBINDADD = 0x00000007,
            NETBINDREMOVE = 0x00000008,
            NETBINDENABLE = 0x00000009,
            NETBINDDISABLE = 0x0000000A,
            DEVICEEVENT = 0x0000000B,
            HARDWAREPROFILECHANGE = 0x0000000C,
            POWEREVENT = 0x0000000D,
            SESSIONCHANGE = 0x0000000E
        }

        /// <summary>
        /// Used as the type of SERVICE_STATUS.dwServiceType, so it must stay a 4-byte int to keep
        /// the native layout.
        /// </summary>
        public enum SERVICE_TYPES : int
        {
            SERVICE_KERNEL_DRIVER = 0x00000001,
            SERVICE_FILE_SYSTEM_DRIVER = 0x00000002,
            SERVICE_WIN32_OWN_PROCESS = 0x00000010,
            SERVICE_WIN32_SHARE_PROCESS = 0x00000020,
            SERVICE_INTERACTIVE_PROCESS = 0x00000100,
        }

        /// <summary>
        /// The same numbers are stored in the service's registry Start value and passed to
        /// ChangeServiceConfig, so the two start-mode helpers can share them.
        /// </summary>
        public enum SERVICE_START_TYPE : uint
        {
            SERVICE_BOOT_START = 0x00000000,
            SERVICE_SYSTEM_START = 0x00000001,
            SERVICE_AUTO_START = 0x00000002,
            SERVICE_DEMAND_START = 0x00000003,
            SERVICE_DISABLED = 0x00000004,
        }

        /// <summary>
        /// States read from SERVICE_STATUS.dwCurrentState by the start and stop helpers to decide
        /// whether to act.
        /// </summary>
        public enum SERVICE_STATE : uint
        {
            SERVICE_STOPPED = 0x00000001,
            SERVICE_START_PENDING = 0x00000002,
            SERVICE_STOP_PENDING = 0x00000003,
            SERVICE_RUNNING = 0x00000004,
            SERVICE_CONTINUE_PENDING = 0x00000005,
            SERVICE_PAUSE_PENDING = 0x00000006,
            SERVICE_PAUSED = 0x00000007,
        }

        /// <summary>
        /// Seven 4-byte fields in sequence, so the marshalled size is 28 bytes, matching the native
        /// status block that QueryServiceStatus and ControlService fill by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SERVICE_STATUS
        {
            public SERVICE_TYPES dwServiceType;
            public SERVICE_STATE dwCurrentState;
            public uint dwControlsAccepted;
            public uint dwWin32ExitCode;
            public uint dwServiceSpecificExitCode;
            public uint dwCheckPoint;
            public uint dwWaitHint;

            public static readonly int SizeOf = Marshal.SizeOf(typeof(SERVICE_STATUS));
        }

        /// <summary>
        /// Filled by Marshal.PtrToStructure from the buffer that QueryServiceConfig writes. The
        /// string fields are copied from pointers into that same buffer, so the buffer must stay
        /// allocated until PtrToStructure returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class QUERY_SERVICE_CONFIG
        { 
            [MarshalAs(UnmanagedType.U4)] 
            public UInt32 dwServiceType; 
            [MarshalAs(UnmanagedType.U4)] 
            public UInt32 dwStartType; 
            [MarshalAs(UnmanagedType.U4)] 
            public UInt32 dwErrorControl; 
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string lpBinaryPathName; 
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string lpLoadOrderGroup; 
            [MarshalAs(UnmanagedType.U4)] 
            public UInt32 dwTagID; 
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string lpDependencies; 
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string lpServiceStartName; 
            [MarshalAs(UnmanagedType.LPWStr)] 
            public string lpDisplayName; 
        }

        /// <summary>
        /// Finds a top-level window by exact title when the class name is null; used to tell
        /// whether SetupApp or ServiceExecutor is already running.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern void BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern void SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Used only to open an executable. The returned handle is read as a number, and values
        /// above 32 mean success.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hWnd, String lpOperation, String lpFile, String lpParameters, String lpDirectory, int nShowCmd);

        /// <summary>
        /// Null machine and database names open the Service Control Manager on the local machine; a
        /// zero handle means failure.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool ControlService(IntPtr hService, SERVICE_CONTROL dwControl, ref SERVICE_STATUS lpServiceStatus);

        /// <summary>
        /// Called with zero arguments and a null argument vector, so the service starts with no
        /// arguments.
        /// </summary>
        [DllImport("advapi32", SetLastError = true)]
        public static extern bool StartService(IntPtr hService, int dwNumServiceArgs, string[] lpServiceArgVectors);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);

        // return : true : 성공, false : 실패
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool QueryServiceStatus(IntPtr hService, ref SERVICE_STATUS dwServiceStatus);

        /// <summary>
        /// The caller supplies the buffer. If cbBufSize is too small the call returns false and
        /// pcbBytesNeeded reports the size required.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool QueryServiceConfig(IntPtr hService, IntPtr intPtrQueryConfig, uint cbBufSize, out uint pcbBytesNeeded);

        /// <summary>
        /// Null strings and IntPtr.Zero leave the matching settings unchanged, which lets
        /// SetStartModeWin32Service change only the start type.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool ChangeServiceConfig(IntPtr hService,
                                              uint nServiceType,
                                              uint nStartType,
                                              uint nErrorControl,
                                              string lpBinaryPathName,
                                              string lpLoadOrderGroup,
                                              IntPtr lpdwTagId,
                                              string lpDependencies,
                                              string lpServiceStartName,
                                              string lpPassword,
                                              string lpDisplayName);

        /// <summary>
        /// The watchdog is the service whose Running state StartService waits for, and the one
        /// whose start mode Initialize forces to automatic.
        /// </summary>
        public static string m_strWatchdogServiceName = "Recording Server Watchdog";
        public static string m_strMasterServiceName = "Recording Server Master";
        public static string m_strStorageServiceName = "Recording Server Storage";
        public static string m_strRecordServiceName = "Recording Server Record";

        /// <summary>
        /// Reads status through a ServiceController. Any exception, for example when the service
        /// isn't installed, is reported as Stopped, so callers can't tell a missing service from a
        /// stopped one.
        /// </summary>
        public static ServiceControllerStatus GetStatusWin32Service(string strServiceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController())
                {
                    sc.ServiceName = strServiceName;
                    return sc.Status;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's GetStatusWin32Service({0}) : {1}", strServiceName, e.Message));
                return ServiceControllerStatus.Stopped;
            }
        }

        /// <summary>
        /// Reads the start mode from the service's registry key rather than through the Service
        /// Control Manager, so a missing key or a read error both give Disabled.
        /// </summary>
        public static ServiceStartMode GetStartModeWin32Service(string strServiceName)
        {
            IntPtr hSCManager = IntPtr.Zero, hService = IntPtr.Zero;
            try
            {
                object val = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\services\" + strServiceName, "Start", (int)SERVICE_START_TYPE.SERVICE_DEMAND_START);

                if (val != null)
                {
                    ServiceStartMode ssm;
                    // Registry Start holds a SERVICE_START_TYPE: auto start maps to Automatic and
                    // demand start to Manual. Anything else, including boot and system start, maps
                    // to Disabled. If the key exists without a Start value, the default demand start
                    // gives Manual. If the key is missing, GetValue returns null and Disabled is
                    // returned.
                    switch ((int)val)
                    {
                        case (int)SERVICE_START_TYPE.SERVICE_AUTO_START:
                            ssm = ServiceStartMode.Automatic;
                            break;
                        case (int)SERVICE_START_TYPE.SERVICE_DEMAND_START:
                            ssm = ServiceStartMode.Manual;
                            break;
                        default:
                            ssm = ServiceStartMode.Disabled;
                            break;
                    }
                    return ssm;
                }
                return ServiceStartMode.Disabled;
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's GetStartModeWin32Service({0}) : {1}", strServiceName, e.Message));
                return ServiceStartMode.Disabled;
            }
            finally
            {
                if (hService != IntPtr.Zero)
                    CloseServiceHandle(hService);
                if (hSCManager != IntPtr.Zero)
                    CloseServiceHandle(hSCManager);
            }
        }
        /// <summary>
        /// Maps Manual to demand start, Automatic to auto start, and every other mode, Boot and
        /// System included, to disabled. It returns false when either handle can't be opened or an
        /// exception occurs, and otherwise true, whatever ChangeServiceConfig returned.
        /// </summary>
        public static bool SetStartModeWin32Service(string strServiceName, ServiceStartMode svcStartMode)
        {
            IntPtr hSCManager = IntPtr.Zero, hService = IntPtr.Zero;
            try
            {
                // Full manager access and full service access are requested, so this needs rights
                // to reconfigure services.
                if ((hSCManager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS)) == IntPtr.Zero)
                    return false;

                if ((hService = OpenService(hSCManager, strServiceName, SERVICE_ALL_ACCESS)) == IntPtr.Zero)
                {
                    return false;
                }
                int iStartType;

                switch (svcStartMode)
                {
                    case ServiceStartMode.Manual:
                        iStartType = (int)SERVICE_START_TYPE.SERVICE_DEMAND_START;
                        break;
                    case ServiceStartMode.Automatic:
                        iStartType = (int)SERVICE_START_TYPE.SERVICE_AUTO_START;
                        break;
                    default:
                        iStartType = (int)SERVICE_START_TYPE.SERVICE_DISABLED;
                        break;
                }
                // Only the start type argument carries a value; every other argument means no
                // change.
                ChangeServiceConfig(hService, SERVICE_NO_CHANGE, (uint)iStartType, SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null);
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's SetStartModeWin32Service({0}) : {1}", strServiceName, e.Message));
                return false;
            }
            finally
            {
                if (hService != IntPtr.Zero)
                    CloseServiceHandle(hService);
                if (hSCManager != IntPtr.Zero)
                    CloseServiceHandle(hSCManager);
            }
            // Reached after the finally block has closed both handles.
            return true;
        }
        /// <summary>
        /// Calls StartService only when the queried state is something other than Running; a
        /// running service falls through the switch untouched. It doesn't wait for the service to
        /// reach Running. It returns false only when a handle can't be opened or an exception
        /// occurs, so a failed status query or a failed StartService still gives true.
        /// </summary>
        public static bool StartWin32Service(string strServiceName)
        {
            SERVICE_STATUS ssStatus = new SERVICE_STATUS();
            IntPtr hSCManager = IntPtr.Zero, hService = IntPtr.Zero;
            bool bResult = false;
            try
            {
                if ((hSCManager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS)) == IntPtr.Zero)
                    return false;
                if ((hService = OpenService(hSCManager, strServiceName, SERVICE_ALL_ACCESS)) == IntPtr.Zero)
                {
                    return false;
                }
                // If the status query fails, nothing is started.
                if ((QueryServiceStatus(hService, ref ssStatus)) == true)
                {
                    switch (ssStatus.dwCurrentState)
                    {
                        case SERVICE_STATE.SERVICE_STOPPED:		// 종료상태
                        case SERVICE_STATE.SERVICE_START_PENDING:	// 시작중...
                        case SERVICE_STATE.SERVICE_STOP_PENDING:	// 중지중...
                        case SERVICE_STATE.SERVICE_CONTINUE_PENDING:	// 계속중...
                        case SERVICE_STATE.SERVICE_PAUSE_PENDING:	// 중단중...
                        case SERVICE_STATE.SERVICE_PAUSED:		// 중단상태라면,

                            bResult = StartService(hService, 0, null);

                            // Logs the StartService result, since the method's return value
                            // doesn't carry it.
                            NVRUtil.OutputDebugString(String.Format("StartService() return [{0}]", bResult));
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's StartWin32Service({0}) : {1}", strServiceName, e.Message));
                return false;
            }
            finally
            {
                if (hService != IntPtr.Zero)
                    CloseServiceHandle(hService);
                if (hSCManager != IntPtr.Zero)
                    CloseServiceHandle(hSCManager);
            }
            return true;
        }

        /// <summary>
        /// Sends STOP unless the service is already stopped, then polls until it stops. If it isn't
        /// stopped after the wait, it throws into its own catch block, which reads the service's
        /// binary path and kills every process with that image name. It returns false only when the
        /// manager or service handle can't be opened; stop and kill failures still give true.
        /// </summary>
        public static bool StopWin32Service(string strServiceName)
        {
            SERVICE_STATUS ssStatus = new SERVICE_STATUS();
            IntPtr hSCManager = IntPtr.Zero, hService = IntPtr.Zero;
            try
            {
                if ((hSCManager = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS)) == IntPtr.Zero)
                    return false;
                if ((hService = OpenService(hSCManager, strServiceName, SERVICE_ALL_ACCESS)) == IntPtr.Zero)
                {
                    return false;
                }
                if ((QueryServiceStatus(hService, ref ssStatus)) == true)
                {
                    switch (ssStatus.dwCurrentState)
                    {
                        case SERVICE_STATE.SERVICE_STOPPED:		// 종료상태
                            break;

                        case SERVICE_STATE.SERVICE_START_PENDING:	// 시작중...
                        case SERVICE_STATE.SERVICE_STOP_PENDING:	// 중지중...
                        case SERVICE_STATE.SERVICE_RUNNING:		// 실행중
                        case SERVICE_STATE.SERVICE_CONTINUE_PENDING:	// 계속중...
                        case SERVICE_STATE.SERVICE_PAUSE_PENDING:	// 중단중...
                        case SERVICE_STATE.SERVICE_PAUSED:		// 중단상태라면,

                            // The return value isn't used; the polling loop below decides the
                            // outcome.
                            ControlService(hService, SystemControl.SERVICE_CONTROL.STOP, ref ssStatus);

                            int workingCount = 0;
                            // The post-increment allows at most 600 checks 100 ms apart, so the
                            // wait is about 60 seconds.
                            while (workingCount++ < 600)
                            {
                                // A failed query also ends the loop, leaving the last state read
                                // in ssStatus for the check below.
                                if (QueryServiceStatus(hService, ref ssStatus) == false || ssStatus.dwCurrentState == SERVICE_STATE.SERVICE_STOPPED)
                                    break;
                                Thread.Sleep(100);
                            }

                            if(ssStatus.dwCurrentState != SERVICE_STATE.SERVICE_STOPPED)
                            {
                                // The exception carries no message; it only routes control to the
                                // catch block's kill fallback.
                                throw new Exception();
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's StopWin32Service({0}) : {1}", strServiceName, e.Message));

                // Only a failure after OpenService succeeded has a handle to query the
                // configuration with.
                if(hService != IntPtr.Zero)
                {
                    UInt32 dwBytesNeeded = 0;
                    // A fixed 4096-byte buffer. If the configuration needs more,
                    // QueryServiceConfig returns false and no process is killed.
                    IntPtr bufPtr = Marshal.AllocHGlobal(4096);


                    bool bRet = QueryServiceConfig(hService, bufPtr, 4096, out dwBytesNeeded);

                    if (bRet == true)
                    {
                        QUERY_SERVICE_CONFIG qsc = new QUERY_SERVICE_CONFIG();
                        // The strings are copied out before FreeHGlobal releases the buffer they
                        // point into.
                        Marshal.PtrToStructure(bufPtr, qsc);
                        Marshal.FreeHGlobal(bufPtr);

                        // KillWin32Process receives the binary path exactly as stored in the
                        // service configuration.
                        KillWin32Process(qsc.lpBinaryPathName);
                    }
                    else
                        Marshal.FreeHGlobal(bufPtr);
                }
            }
            finally
            {
                if (hService != IntPtr.Zero)
                    CloseServiceHandle(hService);
                if (hSCManager != IntPtr.Zero)
                    CloseServiceHandle(hSCManager);
            }
            return true;
        }

        /// <summary>
        /// Kills every running process whose name matches the image name in the path. Any
        /// exception, including a failing Kill, ends the loop and returns false, so processes later
        /// in the array may be left running.
        /// </summary>
        public static bool KillWin32Process(string strPathName)
        {
            try
            {
                string strFileName;
                string strProcName;

                // Text after the last backslash: "C:\Rec\Bin\Record.exe" gives "Record.exe". With
                // no backslash, LastIndexOf gives -1, so the start index is 0 and the whole string
                // is kept.
                strFileName = strPathName.Substring(strPathName.LastIndexOf("\\") + 1);
                // Drops everything from the last dot: "Record.exe" gives "Record". A name with no
                // dot makes Substring throw, which lands in the catch block and returns false.
                strProcName = strFileName.Substring(0, strFileName.LastIndexOf("."));

                Process[] procs = Process.GetProcessesByName(strProcName);
                foreach (Process proc in procs)
                {
                    proc.Kill();
                    proc.Dispose();
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] NiwServiceManager's KillWin32Process({0}) : {1}", strPathName, e.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first process with that name, or null when none is running.
        /// </summary>
        public static Process FindWin32Process(string strProcName)
        {
            Process[] procs = Process.GetProcessesByName(strProcName);
            foreach (Process proc in procs)
            {
                return proc;
            }
            return null;
        }

        /// <summary>
        /// 프로세스 실행시키는 함수
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public static int ExecuteWin32Process(string strFileName)
        {
            // Returns 0 only when ShellExecute launched the file. If a window titled with the file
            // name already exists, bExec stays false and -1 is returned, just as for a failed
            // launch or an exception.
            bool bExec = false;
            try
            {
                string strProcName = strFileName.Substring(strFileName.LastIndexOf("\\") + 1);
                // Cuts at the first dot, unlike KillWin32Process, which cuts at the last:
                // "Setup.App.exe" gives "Setup" here.
                strProcName = strProcName.Substring(0, strProcName.IndexOf(".")); //.exe 확장자 제거

                // The window title must equal the bare file name exactly for the existing copy to
                // be detected.
                IntPtr findHwnd = FindWindow(null, strProcName);

                //프로그램 실행
                if (IntPtr.Zero == findHwnd)
                {
                    // Show command 1 opens the window normally; results of 32 or less mean the
                    // launch failed.
                    Int64 iRet = ShellExecute(IntPtr.Zero, "open", strFileName, "", "", 1).ToInt64();
                    bExec = (iRet > 32) ? true : false;
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("[EXCEPTION] ServiceManagerApp's ExecuteWin32Process({0}) : ErrCode({1}), {2}", strFileName, Win32API.GetLastError(), e.Message));
                return -1;
            }

            if (!bExec)
                    return -1;
            return 0;
        }

        /// <summary>
        /// Shows, raises and foregrounds the window with this exact title. It returns 0 when the
        /// window was found and -1 when it wasn't, which ExecuteSetupApp uses to decide whether to
        /// launch.
        /// </summary>
        public static int ShowWindowEx(string strProcName)
        {
            IntPtr findHwnd = FindWindow(null, strProcName);

            if (IntPtr.Zero != findHwnd)
            {
                ShowWindow(findHwnd, 1);
                BringWindowToTop(findHwnd);
                SetForegroundWindow(findHwnd);

                return 0;
            }
            return -1;
        }

        /// <summary>
        /// True for Windows major version 6 and above. This test picks between direct Service
        /// Control Manager calls and commands sent to ServiceExecutor throughout the class.
        /// </summary>
        public static bool IsVista()
        {
            OperatingSystem osInfo = Environment.OSVersion;

            if (osInfo.Version.Major >= 6)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Created in InitializeProperties; Clear stops its thread and disposes it.
        /// </summary>
        public Communicator myCommunicator;

        /// <summary>
        /// GetProperties returns this object itself, and Apply replaces it with a copy of
        /// m_TmpProperties.
        /// </summary>
        ServiceProperties m_Properties = new ServiceProperties();
        ServiceProperties m_TmpProperties = new ServiceProperties();

        List<TextEntry> m_lstText = new List<TextEntry>();

        /// <summary>
        /// IsChangedLanguage compares the INI language value against this static string.
        /// </summary>
        static string m_strLanguage = "";

        /// <summary>
        /// Invoked from Properties_changed without a null check, so a handler must be attached
        /// before any configurator raises ChangeEvent.
        /// </summary>
        public EventHandler RefreshEvent;

        /// <summary>
        /// Sets the LangLib language from the INI file once, before any static GetText call.
        /// </summary>
        static SystemControl()
        {
            LoadTextList();
        }

		/// <summary>
		/// The order matters: the Communicator and its handlers exist first, then drive letters go
		/// to ServiceExecutor, which may launch it, and then Initialize may start the services.
		/// </summary>
		public SystemControl()
		{
            InitializeProperties();
            SaveNetworkDriveInfo();
            Initialize();
		}

        /// <summary>
        /// Ends debug logging when the object is finalized; Clear calls the same function, so it
        /// can run twice for one object.
        /// </summary>
        ~SystemControl()
        {
            NIWDebug.EndLogFunc();
        }

        /// <summary>
        /// All five ChangeEvent sources share one handler, so RefreshEvent tells them apart only by
        /// sender.
        /// </summary>
        private void InitializeProperties()
        {
            myCommunicator = new Communicator(new NetworkConfigurator(),
                                                new NTPConfigurator(),
                                                new UserConfigurator(),
                                                new SystemSettingConfigurator(),
                                                new ClientConfigurator());
            myCommunicator.networkConfigurator.ChangeEvent += new EventHandler(Properties_changed);
            myCommunicator.ntpConfigurator.ChangeEvent += new EventHandler(Properties_changed);
            myCommunicator.userConfigurator.ChangeEvent += new EventHandler(Properties_changed);
            myCommunicator.systemSettingConfigurator.ChangeEvent += new EventHandler(Properties_changed);
            myCommunicator.clientConfigurator.ChangeEvent += new EventHandler(Properties_changed);
        }
        /// <summary>
        /// Not called by the constructor; the configurators hold fetched values only after the
        /// owner calls this.
        /// </summary>
        public void InitialSetting()
        {
            myCommunicator.GetNetwork();
            myCommunicator.GetNTP();
            myCommunicator.GetUser();
            myCommunicator.GetSystemSetting();
            myCommunicator.GetClient();
        }
        void Properties_changed(object sender, EventArgs e)
        {
            RefreshEvent(sender, e);
        }
		/// <summary>
		/// Acts only when the watchdog's start mode isn't Automatic. It then sets Automatic and, if
		/// any of the four services isn't Running, runs the full StartService sequence. If the
		/// watchdog is already Automatic, nothing is started here. Exceptions are only written to
		/// debug output.
		/// </summary>
		private void Initialize()
		{
			try
			{
				m_Properties.m_bAutoRunService = true;

                // A missing service reads as Disabled, so it also takes this branch.
                if(GetStartModeWin32Service(m_strWatchdogServiceName) != ServiceStartMode.Automatic)
                {
                    SetStartModeWin32Service(m_strWatchdogServiceName, ServiceStartMode.Automatic);
                    // A missing service reads as Stopped, so it also triggers StartService.
                    if( GetStatusWin32Service(m_strWatchdogServiceName) != ServiceControllerStatus.Running
                        || GetStatusWin32Service( m_strMasterServiceName) != ServiceControllerStatus.Running
                        || GetStatusWin32Service( m_strStorageServiceName) != ServiceControllerStatus.Running
                        || GetStatusWin32Service( m_strRecordServiceName) != ServiceControllerStatus.Running )
                    {
                        StartService();
                    }
                }
			}
			catch (Exception e)
			{
                Debug.WriteLine(e);
			}
		}

        public ServiceProperties GetProperties()
        {
            return m_Properties;
        }

        /// <summary>
        /// 언어가 변경되었는지를 확인하는 기능
        /// </summary>
        /// <returns></returns>
        public static bool IsChangedLanguage()
        {
            string strCurLanguage = "";

            /// 언어 설정값을 읽는다
            strCurLanguage = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language");
            
            if (strCurLanguage == "")
            {
                return false;
            }
            
            if ( m_strLanguage != strCurLanguage)
            {
                return true;
            }
            return false;
        }

        public bool IsLicenseActivated()
        {
            if (!File.Exists("c:\\licencing_inactivated.log"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 메인 스트링 항목을 읽는다.
        /// </summary>
        /// <returns></returns>
        public static bool LoadTextList()
        {
            string strLanguage = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "Language");

            LangLib.MultilingualOperation.Language = strLanguage;

            return true;
        }

        /// <summary>
        /// 텍스트 ID값으로 Text를 얻어온다.
        /// </summary>
        public static string GetText(StringID stringID)
        {
            return LangLib.MultilingualOperation.GetText((int)stringID);
        }

        /// <summary>
        /// Resends network drive information first. Before Vista it stops all four services and
        /// then starts only the watchdog; otherwise it sends "/start" to ServiceExecutor.
        /// Afterwards it polls the watchdog's status.
        /// </summary>
        public void StartService()
        {
            SaveNetworkDriveInfo();

            // One controller is reused across passes; Refresh is needed before each Status read,
            // or the cached value would never change.
            ServiceController sc = new System.ServiceProcess.ServiceController(m_strWatchdogServiceName);
            int nPass = 0;

            do
            {
                if (!IsVista())
                {
                    StopService();
                    StartWin32Service(m_strWatchdogServiceName);

                }
                else
                {
                    SendMessageToServiceExecutor("/start");
                }

                // Each pass waits up to 200 × 100 ms, about 20 seconds, for Running. If that runs
                // out, the whole start sequence repeats, three passes in all.
                for (int i = 0; i < 200; i++ )
                {
                    sc.Refresh();

                    if (sc.Status == ServiceControllerStatus.Running)
                        break;
                    Thread.Sleep(100);
                }
            }
            while(sc.Status != ServiceControllerStatus.Running && ++nPass < 3);//서버가 중지하였는지 기다리기
            sc.Dispose();

        }

        /// <summary>
        /// Before Vista the four services are stopped one after another, the watchdog first. Each
        /// stop can wait about 60 seconds, so the worst case is about four minutes on the caller's
        /// thread.
        /// </summary>
        public void StopService()
        {
            if (IsVista() == false)
            {
                StopWin32Service(m_strWatchdogServiceName);
                StopWin32Service(m_strMasterServiceName);
                StopWin32Service(m_strStorageServiceName);
                StopWin32Service(m_strRecordServiceName);
            }
            else
            {
                SendMessageToServiceExecutor("/stop");
            }
        }

        /// <summary>
        /// Before Vista it brings an existing SetupApp window forward, or launches SetupApp.exe
        /// from under the install path and shows an error with the path if that fails. Otherwise it
        /// asks ServiceExecutor to run setup.
        /// </summary>
        public void ExecuteSetupApp()
        {
            string strPath = "";
            string strSetupAppPath = null;

            if (IsVista() == false)
            {
                strPath = MSInfoManager.Path;

                // Avoids a doubled backslash: "C:\Rec\" and "C:\Rec" both give
                // "C:\Rec\Bin\Setup\SetupApp.exe".
                if (strPath.Substring(strPath.Length - 1) == @"\")
                    strSetupAppPath = strPath + @"Bin\Setup\SetupApp.exe";
                else
                    strSetupAppPath = strPath + @"\Bin\Setup\SetupApp.exe";

                if( ShowWindowEx("SetupApp") != 0)
                    if (ExecuteWin32Process(strSetupAppPath) < 0)
                    {
                        MessageBox.Show(GetText(StringID.NIV_MESSAGE_225).Replace("%s", strSetupAppPath), GetText(StringID.NIV_MESSAGE_149), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
            }
            else
            {
                SendMessageToServiceExecutor("/execute:setup");
            }
        }

        public static void SendMessageToServiceExecutor(string strCmd)
        {
            try
            {
                const string strServiceExecutorName = "ServiceExecutor";
                IntPtr findHwnd = FindWindow(null, strServiceExecutorName);

                if (findHwnd == IntPtr.Zero)  //서버가 켜지지 않았을 때
                {
                    string strPath = "";
                    string strServiceExecutorPath = null;

                    strPath = MSInfoManager.Path;

                    if (strPath.Substring(strPath.Length - 1) == @"\")
                        strServiceExecutorPath = strPath + @"Bin\Service\ServiceExecutor.exe";
                    else
                        strServiceExecutorPath = strPath + @"\Bin\Service\ServiceExecutor.exe";

                    // The command goes on the command line here and is also sent over the socket
                    // below.
                    System.Diagnostics.Process.Start(strServiceExecutorPath, strCmd);
                }


                IPEndPoint targetEndpoint = null;
                Socket senderSocket = null;
                try
                {
                    // The socket attempt follows the launch immediately with no wait, so a
                    // just-started executor may not be listening yet; that failure lands in the
                    // inner catch.
                    targetEndpoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 7998);
                    senderSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    senderSocket.Connect(targetEndpoint);
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    // ASCIIEncoding turns any non-ASCII character into '?', so commands must be
                    // plain ASCII.
                    byte[] buffer = encoding.GetBytes(strCmd);
                    senderSocket.Send(buffer);
                    senderSocket.Close();
                }
                catch
                {
                    if (senderSocket != null)
                        senderSocket.Close();
                    senderSocket = null;
                }
            }
            catch 
            {
            }
        }
        /// <summary>
        /// Replaces the live properties with a copy, so later edits to m_TmpProperties don't affect
        /// them.
        /// </summary>
        public void Apply()
        {
            m_Properties = m_TmpProperties.Copy();
        }
        /// <summary>
        /// Relies on the configurator's Equals, and sends an update only when the new settings
        /// differ.
        /// </summary>
        public void ApplyNtpSetting(NTPConfigurator ntp)
        {
            if(!myCommunicator.ntpConfigurator.Equals(ntp))
            {
                myCommunicator.UpdateNTP(ntp);
            }
        }
        public void ApplyNetworkSetting(NetworkConfigurator network)
        {
            if (network.IpAddress1 == "00:00:00:00:00:00")
                network.IpAddress1 = "0.0.0.0";
            if (network.IpAddress2 == "00:00:00:00:00:00")
                network.IpAddress2 = "0.0.0.0";

            if(!myCommunicator.networkConfigurator.Equals(network))
            {
                myCommunicator.UpdateNetwork(network);
            }
        }
        /// <summary>
        /// Sent on every call, with no comparison against the current user settings.
        /// </summary>
        public void ApplyUserSetting(UserConfigurator user)
        {
            myCommunicator.UpdateUser(user);
        }
        /// <summary>
        /// When the settings differ, the language string is written before the system settings
        /// update is sent.
        /// </summary>
        public void ApplySystemSetting(SystemSettingConfigurator system)
        {
            if(!myCommunicator.systemSettingConfigurator.Equals(system))
            {
                string strLanguage = GetLanguageStr(system.Language);
                SetLanguageOnMSInfo(strLanguage);

                myCommunicator.UpdateSystemSetting(system);
            }
        }

        public void UnregisterMediaGatewayInfo()
        {
            // An empty ClientOID is pushed through UpdateClient.
            myCommunicator.clientConfigurator.ClientOID = "";
            myCommunicator.UpdateClient();
        }

        /// <summary>
        /// Index 0 ("none") and anything outside 1 to 25 give "english". For example, 7 gives
        /// "korean" and 26 gives "english".
        /// </summary>
        private string GetLanguageStr(int LangID)
        {
            string[] str = new string[] { "none", "chinese", "english", "french", "german", "italian", "japanese", "korean", "russian", "spanish", "turkish", "polish", "czech", "serbian", "romanian", "portuguese", "dutch", "croatian", "hungarian", "greek", "bulgarian", "sweden", "denmark", "norway", "finland", "taiwanese" };
            if (LangID > 0 && LangID < str.Length)
                return str[LangID];
            else
                return "english";
        }
        /// <summary>
        /// Before Vista the INI file is written directly; otherwise ServiceExecutor is asked to
        /// write it.
        /// </summary>
        private void SetLanguageOnMSInfo(string languageString)
        {
            if (IsVista() == false)
                MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "Language", languageString);
            else
                SendMessageToServiceExecutor(string.Format("/setlanguage:{0}", languageString));
        }

        public void ResetRootPassword()
        {
            SendMessageToServiceExecutor("/Password:reset");
        }

        public void ResetDBFile()
        {
            SendMessageToServiceExecutor("/DB:reset");
        }

        /// <summary>
        /// Lists logical disks with WMI DriveType 4 (network drives), joins their drive letters,
        /// and sends them to ServiceExecutor as one command. Drives Z: and Y: give
        /// "/execute:savendZY", and no drives gives "/execute:savend".
        /// </summary>
        public static void SaveNetworkDriveInfo()
        {
            string query = "SELECT Name, VolumeName, Description, FreeSpace, Size, DriveType, DeviceID " +
                           " FROM Win32_LogicalDisk " +
                           "WHERE DriveType = 4";

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection resultCollection = searcher.Get();

            StringBuilder strNetworkDrive = new StringBuilder();
            
            foreach (ManagementObject obj in resultCollection)
            {
                uint driveType = (uint)obj["DriveType"];
                
                try
                {
                    // Takes only the first character of Name, so "Z:" adds 'Z'. A failure for one
                    // drive is logged and that drive is skipped.
                    strNetworkDrive.Append(obj["Name"].ToString()[0]);
                }
                catch(Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("SaveNetworkDriveInfo" + e.Message);
                }
                obj.Dispose();
            }
            resultCollection.Dispose();
            searcher.Dispose();
            System.Diagnostics.Debug.WriteLine(string.Format("SaveNetworkDriveInfo 2 nd[{0}]", strNetworkDrive.ToString()));
            // Also called from the constructor and StartService, so this may launch
            // ServiceExecutor.
            SendMessageToServiceExecutor("/execute:savend" + strNetworkDrive.ToString());
        }

        /// <summary>
        /// Returns a clone, so callers can edit it without touching the Communicator's copy until
        /// they pass it to the matching Apply method.
        /// </summary>
        public NTPConfigurator GetNTPConfigurator()
        {
            return (NTPConfigurator)myCommunicator.ntpConfigurator.Clone();
        }
        public NetworkConfigurator GetNetworkConfigurator()
        {
            return (NetworkConfigurator)myCommunicator.networkConfigurator.Clone();
        }
        public UserConfigurator GetUserConfigurator()
        {
            return (UserConfigurator)myCommunicator.userConfigurator.Clone();
        }
        public SystemSettingConfigurator GetSystemSettingConfigurator()
        {

            return (SystemSettingConfigurator)myCommunicator.systemSettingConfigurator.Clone();
        }
        public ClientConfigurator GetClientInfoConfigurator()
        {

            return (ClientConfigurator)myCommunicator.clientConfigurator.Clone();
        }
        /// <summary>
        /// Stops the Communicator's thread before disposing it, and ends debug logging even when
        /// there is no Communicator.
        /// </summary>
        public void Clear()
        {
            if (myCommunicator != null)
            {
                myCommunicator.StopThread();
                myCommunicator.Dispose();
            }
            NIWDebug.EndLogFunc();
        }
		
    }
}
