// Stand-in for System.ServiceProcess.ServiceController (the Windows service control manager),
// whose Mono version throws NotImplementedException here. It has the members
// SClsCommonUtil.ServiceControl calls. Each service is a file in the folder named by the
// environment variable ZENVOLIN_SERVICES_DIR: the service exists when a file of its name is there,
// and the file holds its state (Running, Stopped, or a pending state). Start and Stop write the
// new state; WaitForStatus polls the file. Reading the state of a service that does not exist
// throws InvalidOperationException, as the real one does. ServiceControllerStatus is the
// framework's enum.
using System;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    /// <summary>Stand-in for ServiceController: a service kept as a state file.</summary>
    internal sealed class ServiceController : IDisposable
    {
        /// <summary>Folder of the service state files.</summary>
        internal const string ServicesDirVariable = "ZENVOLIN_SERVICES_DIR";

        private readonly string _strName;

        public ServiceController(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\' }) >= 0)
            {
                throw new ArgumentException("Invalid value " + name + " for parameter name.");
            }
            _strName = name;
        }

        /// <summary>State read from the service's file.</summary>
        public ServiceControllerStatus Status
        {
            get { return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(GetStatePath()).Trim()); }
        }

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException("Cannot start service " + _strName + " on computer '.'.");
            }
            File.WriteAllText(GetStatePath(), ServiceControllerStatus.Running.ToString());
        }

        public void Stop()
        {
            if (Status == ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException("Cannot stop " + _strName + " service on computer '.'.");
            }
            File.WriteAllText(GetStatePath(), ServiceControllerStatus.Stopped.ToString());
        }

        /// <summary>Waits, with no time limit, until the file holds the given state.</summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (Status != desiredStatus)
            {
                Thread.Sleep(250);
            }
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private string GetStatePath()
        {
            string strDir = Environment.GetEnvironmentVariable(ServicesDirVariable);
            string strPath = string.IsNullOrEmpty(strDir) ? null : Path.Combine(strDir, _strName);
            if (strPath == null || !File.Exists(strPath))
            {
                throw new InvalidOperationException("Service " + _strName + " was not found on computer '.'.");
            }
            return strPath;
        }
    }
}
