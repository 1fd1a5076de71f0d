// Stand-in for Windows service control (System.ServiceProcess.ServiceController), which this
// machine lacks (Mono's ServiceController throws NotImplementedException). Written from the PDM
// server manager's calls only: GetServices, ServiceName, Status, Start, Stop, WaitForStatus.
//
// A "service" is a folder <SERVICECONTROL_HOME>/<name> (default ~/.local/share/ServiceControl)
// written by the Pdm_Create_WindowsService.bat stand-in beside it: binPath holds the command
// line ("<dir>/WelviZa.exe" <port> <https>), start the start type (CMD.EXE /C sc config ...),
// pid the process of a started service. Start runs that program as a plain process on this
// machine (a .NET app with a <name>.runtimeconfig.json beside it runs as "dotnet <name>.dll"),
// Stop sends it SIGTERM. Status: Running while the process lives and its port (the first
// argument) accepts connections, StartPending while it lives but does not listen yet, else
// Stopped. Linux only.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        Paused = 7
    }

    public class ServiceController
    {
        /// <summary>How long Start waits for the started program to listen on its port.</summary>
        private static readonly TimeSpan START_TIMEOUT = TimeSpan.FromSeconds(60);

        private readonly string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
        }

        public string ServiceName
        {
            get { return serviceName; }
        }

        internal static string Home
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("SERVICECONTROL_HOME");
                if (string.IsNullOrEmpty(home))
                    home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ServiceControl");
                return home;
            }
        }

        private string Folder
        {
            get { return Path.Combine(Home, serviceName); }
        }

        /// <summary>The installed services: each folder with a binPath.</summary>
        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            if (Directory.Exists(Home))
            {
                foreach (string dir in Directory.GetDirectories(Home))
                {
                    if (File.Exists(Path.Combine(dir, "binPath")))
                        services.Add(new ServiceController(Path.GetFileName(dir)));
                }
            }
            return services.ToArray();
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string[] command = ReadCommand();
                if (command == null)
                    throw new InvalidOperationException("Service " + serviceName + " was not found on computer '.'.");
                if (!IsAlive(ReadPid(), command[0]))
                    return ServiceControllerStatus.Stopped;
                return IsListening(command) ? ServiceControllerStatus.Running : ServiceControllerStatus.StartPending;
            }
        }

        /// <summary>
        /// Starts the registered program and returns once it accepts connections on its port (or
        /// has ended, or after START_TIMEOUT), as a service reports Running once it has started.
        /// </summary>
        public void Start()
        {
            string[] command = ReadCommand();
            if (command == null)
                throw new InvalidOperationException("Cannot open " + serviceName + " service on computer '.'.");
            if (IsAlive(ReadPid(), command[0]))
                throw new InvalidOperationException("Cannot start service " + serviceName + " on computer '.'. An instance of the service is already running.");

            string program = command[0];
            string dir = Path.GetDirectoryName(program);
            string baseName = Path.GetFileNameWithoutExtension(program);
            string commandLine = Quote(program);
            if (File.Exists(Path.Combine(dir, baseName + ".runtimeconfig.json")))
                commandLine = "dotnet " + Quote(Path.Combine(dir, baseName + ".dll"));
            for (int i = 1; i < command.Length; i++)
                commandLine += " " + Quote(command[i]);

            // The shell gives the program a log file instead of this process's standard streams
            // and then becomes the program (exec), so the process id is the program's.
            ProcessStartInfo startInfo = new ProcessStartInfo("/bin/sh", "-c 'eval \"exec $SC_COMMAND\" >>\"$SC_LOG\" 2>&1 </dev/null'")
            {
                UseShellExecute = false,
                WorkingDirectory = dir
            };
            startInfo.EnvironmentVariables["SC_COMMAND"] = commandLine;
            startInfo.EnvironmentVariables["SC_LOG"] = Path.Combine(Folder, "service.log");
            Process process = Process.Start(startInfo);
            File.WriteAllText(Path.Combine(Folder, "pid"), process.Id.ToString());

            DateTime until = DateTime.Now + START_TIMEOUT;
            while (DateTime.Now < until && !process.HasExited && !IsListening(command))
                Thread.Sleep(200);
        }

        /// <summary>Asks the program to end (SIGTERM) and returns at once.</summary>
        public void Stop()
        {
            string[] command = ReadCommand();
            int pid = ReadPid();
            if (command == null || !IsAlive(pid, command[0]))
                throw new InvalidOperationException("Cannot stop " + serviceName + " service on computer '.'.");
            kill(pid, SIGTERM);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime until = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now >= until)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        /// <summary>binPath split into program and arguments (double quotes group), or null.</summary>
        private string[] ReadCommand()
        {
            string file = Path.Combine(Folder, "binPath");
            if (!File.Exists(file))
                return null;
            List<string> parts = new List<string>();
            string line = File.ReadAllText(file).Trim();
            int i = 0;
            while (i < line.Length)
            {
                if (line[i] == ' ') { i++; continue; }
                int end;
                if (line[i] == '"')
                {
                    end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    end = line.IndexOf(' ', i);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i, end - i));
                    i = end;
                }
            }
            return parts.Count > 0 ? parts.ToArray() : null;
        }

        private int ReadPid()
        {
            int pid;
            string file = Path.Combine(Folder, "pid");
            if (File.Exists(file) && int.TryParse(File.ReadAllText(file).Trim(), out pid))
                return pid;
            return -1;
        }

        /// <summary>The process lives and runs the registered program (not a reused id).</summary>
        private static bool IsAlive(int pid, string program)
        {
            if (pid <= 0)
                return false;
            try
            {
                string cmdline = File.ReadAllText("/proc/" + pid + "/cmdline");
                string stat = File.ReadAllText("/proc/" + pid + "/stat");
                // a finished child that is not yet reaped is a zombie ("Z")
                int close = stat.LastIndexOf(')');
                if (close > 0 && stat.Length > close + 2 && stat[close + 2] == 'Z')
                    return false;
                return cmdline.Contains(Path.GetFileNameWithoutExtension(program));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The first argument is the port; true when localhost accepts a connection there.</summary>
        private static bool IsListening(string[] command)
        {
            int port;
            if (command.Length < 2 || !int.TryParse(command[1], out port))
                return true;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect("127.0.0.1", port);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Quote(string value)
        {
            return "'" + value.Replace("'", "'\\''") + "'";
        }

        private const int SIGTERM = 15;

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int sig);
    }
}
