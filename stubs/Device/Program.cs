// Stand-in for the office devices' DIS service: starts one device for each <Device> of the console's device file
// (address "ip", serial number "serial", model "model"), all on the port and paths that the worker's web-service
// setting file gives for DIS and DSLMLXML (073 builds http://<device ip>:<port><url> with one port and path for
// every device, so each device has its own loopback address, 127.0.0.x), and runs until it is stopped.
//   mono DeviceStandIn.exe [--devices <file>] [--setting <file>] [--password <pw>] [--dis-version <v>]
//                          [--refuse <ip>[=<fault>]]...
// Defaults: run/ManagedDevices.xml and Valrotro.Dam.WorkerProcess.Setting.xml beside the program (as the worker
// reads them), password "admin" (every device), DIS version 3.0. --refuse makes a device refuse from the start:
// without a fault it rejects the credentials, with one it answers every operation with that SOAP fault.
// A device fetches what it is told to install from the address it is handed (the download pages of the
// console's site, stubs/Web).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace Valrotro.Dam.Stubs.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string devices = Path.Combine(bin, "run", "ManagedDevices.xml");
            string setting = Path.Combine(bin, "Valrotro.Dam.WorkerProcess.Setting.xml");
            string password = "admin";
            string disVersion = "3.0";
            Dictionary<string, string> refusing = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--devices": devices = args[i + 1]; break;
                    case "--setting": setting = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--dis-version": disVersion = args[i + 1]; break;
                    case "--refuse":
                        int eq = args[i + 1].IndexOf('=');
                        if (eq < 0) refusing[args[i + 1]] = string.Empty;
                        else refusing[args[i + 1].Substring(0, eq)] = args[i + 1].Substring(eq + 1);
                        break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (args.Length % 2 != 0)
            {
                Console.Error.WriteLine("option without value: " + args[args.Length - 1]);
                return 2;
            }

            using (DeviceServer server = Create(devices, setting, password, disVersion, refusing))
            {
                server.Start();
                foreach (SimulatedDevice device in server.Devices)
                {
                    Console.WriteLine("device listening on http://{0}:{1}/ (serial {2}){3}", device.Address, server.Port, device.SerialNumber,
                        device.Refusal == null ? string.Empty : " refuses: " + (device.Refusal.Length == 0 ? "credentials" : device.Refusal));
                }
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>The devices of the console's device file, served where the worker's setting file says.</summary>
        public static DeviceServer Create(string i_deviceFile, string i_settingFile, string i_password, string i_disVersion, IDictionary<string, string> i_refusing)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(i_deviceFile);
            List<SimulatedDevice> devices = new List<SimulatedDevice>();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Device"))
            {
                string ip = e.GetAttribute("ip");
                if (ip.Length == 0) continue;
                SimulatedDevice device = new SimulatedDevice(ip, e.GetAttribute("serial"), e.GetAttribute("model"), i_password, i_disVersion);
                string refusal;
                if (i_refusing.TryGetValue(ip, out refusal)) device.Refusal = refusal;
                devices.Add(device);
            }

            XmlDocument setting = new XmlDocument();
            setting.XmlResolver = null;
            setting.Load(i_settingFile);
            XmlElement dis = (XmlElement)setting.DocumentElement.SelectSingleNode("DIS");
            XmlElement dslml = (XmlElement)setting.DocumentElement.SelectSingleNode("DSLMLXML");
            string dslmlPath = dslml.GetAttribute("url");
            int query = dslmlPath.IndexOf('?');
            if (query >= 0) dslmlPath = dslmlPath.Substring(0, query);
            if (dslml.GetAttribute("port") != dis.GetAttribute("port"))
            {
                throw new InvalidOperationException("the stand-in serves DIS and DSLMLXML on one port; the setting file gives two");
            }
            DeviceServer server = new DeviceServer(devices, int.Parse(dis.GetAttribute("port")), dis.GetAttribute("url"), dslmlPath);
            string[] paths = new string[3];
            string[] services = { "EAGLE", "LEA", "LEAINFO" };
            for (int i = 0; i < services.Length; i++)
            {
                XmlElement service = (XmlElement)setting.DocumentElement.SelectSingleNode(services[i]);
                if (service.GetAttribute("port") != dis.GetAttribute("port"))
                {
                    throw new InvalidOperationException("the stand-in serves " + services[i] + " on the DIS port; the setting file gives another");
                }
                paths[i] = service.GetAttribute("url");
            }
            server.ServeSettings(paths[0], paths[1], paths[2]);
            return server;
        }
    }
}
