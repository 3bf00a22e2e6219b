/*
 * Starts the worker executable under Mono with a chosen TMPDIR and polls the fixed local remoting
 * port to tell when a worker listens or has gone. It opens a remoting proxy to the worker's Stub
 * for one action at a time and stops a process by asking the Stub to shut down before killing it.
 * Callers use WaitFree before Start so no earlier worker holds the port, WaitListening before
 * WithStub, and Stop in cleanup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using WorkerStub = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.Stub;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>Starts bin/ValrotroDam.exe under Mono as the README does and reaches its Stub over remoting.</summary>
    internal static class Worker
    {
        /// <summary>The remoting object of bin/ValrotroDam.exe.config and CommInformation.xml.</summary>
        public const string STUB_URI = "http://127.0.0.1:47601/ValrotroDam.rem";

        /// <summary>The worker's temporary folder (062 Tool.GetTempFilePath) under a given TMPDIR.</summary>
        public const string TEMP_FOLDER = "Dam_3652840C-25E1-4a36-B76D-353B3F73638B";

        public static string BinDir
        {
            // The worker's bin folder is taken as the parent of the folder the test assembly runs
            // from.
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")); }
        }

        public static Process Start(string i_tmpDir)
        {
            // The path is quoted so a folder name with spaces stays one argument to mono.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, "ValrotroDam.exe") + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = BinDir;
            // MONO_IOMAP=all makes Mono resolve file paths ignoring case and with backslashes, and
            // TMPDIR places the worker's temp folder under i_tmpDir.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["TMPDIR"] = i_tmpDir;
            return Process.Start(info);
        }

        /// <summary>True once the worker's remoting port accepts connections.</summary>
        public static bool WaitListening(int i_seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(i_seconds);
            do
            {
                try
                {
                    // Port 47601 is the one in STUB_URI; a successful connect means the worker has
                    // registered its Stub.
                    using (TcpClient client = new TcpClient("127.0.0.1", 47601)) return true;
                }
                catch (SocketException)
                {
                    // With i_seconds 0 the deadline has already passed, so the loop makes one
                    // attempt with no sleep; WaitFree uses it that way as a single probe.
                    if (i_seconds > 0) Thread.Sleep(200);
                }
            } while (DateTime.Now < end);
            return false;
        }

        /// <summary>True once no worker listens on the remoting port (an earlier one may still be ending).</summary>
        public static bool WaitFree(int i_seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(i_seconds);
            while (DateTime.Now < end)
            {
                // Probes once every half second until nothing accepts on the port.
                if (!WaitListening(0)) return true;
                Thread.Sleep(500);
            }
            return false;
        }

        /// <summary>Calls the worker's Stub as 072's Connector does (host remoting, connection checked).</summary>
        public static void WithStub(Action<WorkerStub> i_action)
        {
            RemotingObjectMaker maker = new RemotingObjectMaker();
            try
            {
                ParamCreateProxyObject param = new ParamCreateProxyObject(typeof(WorkerStub), STUB_URI, RemotingObjectType.SingleCall, true, 500, 20);
                maker.ConnectRemotingObject(new ParamOpenChannel(), param, null);
                i_action((WorkerStub)param.OutProxyObject);
            }
            finally
            {
                // Disconnects and disposes even when the action throws, such as a broken
                // connection after Shutdown.
                maker.DisconnectRemotingObject(null);
                maker.Dispose();
            }
        }

        public static void Stop(Process i_process)
        {
            if (i_process == null) return;
            try
            {
                if (!i_process.HasExited)
                {
                    // Errors from Shutdown are ignored because the worker may already be
                    // unreachable; after 20 seconds without exiting it is killed.
                    try { WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
                    if (!i_process.WaitForExit(20000)) i_process.Kill();
                }
            }
            finally
            {
                i_process.Dispose();
            }
        }
    }
}
