// Stand-in for the service control manager (System.ServiceProcess.ServiceController), which Mono
// lacks: a recording server service is Running while its process runs under its own name.
using System.Collections.Generic;
using System.Diagnostics;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    public enum ServiceStartMode
    {
        Boot = 0,
        System = 1,
        Automatic = 2,
        Manual = 3,
        Disabled = 4,
    }

    public class ServiceController : IDisposable
    {
        private static readonly Dictionary<string, string> processNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Recording Server Watchdog", "RSWatchDogService" },
            { "Recording Server Master", "RSMasterService" },
            { "Recording Server Storage", "RSStorageService" },
            { "Recording Server Record", "RSRecordService" },
        };

        private ServiceControllerStatus? status;

        public ServiceController()
        {
        }

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; set; }

        /// <summary>Read at first use and after Refresh; a service that is not installed throws.</summary>
        public ServiceControllerStatus Status
        {
            get
            {
                if (status == null)
                {
                    string processName;
                    if (ServiceName == null || !processNames.TryGetValue(ServiceName, out processName))
                        throw new InvalidOperationException("Service " + ServiceName + " was not found on this computer.");
                    Process[] processes = Process.GetProcessesByName(processName);
                    // Only Running or Stopped is ever reported, based on whether a process with
                    // the mapped name exists. The real class reports the service control manager's
                    // state, including the pending states.
                    status = processes.Length > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                    foreach (Process process in processes)
                        process.Dispose();
                }
                return status.Value;
            }
        }

        public void Refresh()
        {
            status = null;
        }

        public void Dispose()
        {
        }
    }
}
