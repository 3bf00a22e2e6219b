// Stand-in for the office devices' setting-data services: the HTTP side. On each device's own address, at the
// paths of the worker's web-service setting file, it answers
//   POST <LEA url>     the LEA service of 073's LeaWebService (SOAP 1.2, WS-Addressing, MTOM as 073's binding sends
//                      it; namespace http://www.selnevel.com/ns/active/meap/lea/): ExportDataA, ImportDataA,
//                      EraseDataA, GetState, GetResult, DeleteResult, CancelRequest; each call carries an SMS
//                      credential made from a challenge of the information service, a wrong one answers the fault
//                      ACCESS-AuthenticationError.
//   POST <LEAINFO url> the LEA information service of LeaInfoWebService (plain SOAP 1.2): GetAuthType ("SMS": the
//                      device is not joined to WLS sign-in), GetChallenge.
//   POST <EAGLE url>   the e-comm admin service of 079's EagleWebService (as LEA; namespace
//                      http://www.selnevel.com/ns/active/meap/e-comm/): GetPublicKey, ExportDataA, ImportDataA,
//                      EraseDataA of the preference or the configuration, GetState, GetResult, DeleteResult,
//                      CancelRequest. Its callers sign in through WLS, which this stand-in does not serve.
// A refusing device answers every call (but the information service's) with its fault, as for DIS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Valrotro.Dam.Stubs.Device
{
    public partial class DeviceServer
    {
        public const string LEA_NAMESPACE = "http://www.selnevel.com/ns/active/meap/lea/";
        public const string LEAINFO_NAMESPACE = "http://www.selnevel.com/ns/active/meap/lea/info/";
        public const string EAGLE_NAMESPACE = "http://www.selnevel.com/ns/active/meap/e-comm/";
        private const string SOAP12_NAMESPACE = "http://www.w3.org/2003/05/soap-envelope";
        private const string ADDRESSING_NAMESPACE = "http://www.w3.org/2005/08/addressing";
        private static readonly Regex ENVELOPE = new Regex(@"<(\w+:)?Envelope[\s>].*</\1?Envelope>", RegexOptions.Singleline);

        /// <summary>Path of each setting-data service and the namespace of its operations.</summary>
        private readonly Dictionary<string, string> m_settingServices = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Serves the setting-data services at these paths (e.g. /e-comm/AdminService.actv, /lea/service.actv).</summary>
        public void ServeSettings(string i_eaglePath, string i_leaPath, string i_leaInfoPath)
        {
            m_settingServices[i_eaglePath] = EAGLE_NAMESPACE;
            m_settingServices[i_leaPath] = LEA_NAMESPACE;
            m_settingServices[i_leaInfoPath] = LEAINFO_NAMESPACE;
        }

        private bool IsSettingService(HttpListenerContext i_context, string i_path)
        {
            return i_context.Request.HttpMethod == "POST" && m_settingServices.ContainsKey(i_path);
        }

        /// <summary>One call of a setting-data service: the request's body element answered by the device.</summary>
        private void SettingSoap(HttpListenerContext i_context, SimulatedDevice i_device, string i_path)
        {
            string ns = m_settingServices[i_path];
            string text;
            using (StreamReader reader = new StreamReader(i_context.Request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            XmlDocument request = new XmlDocument();
            request.XmlResolver = null;
            request.LoadXml(ENVELOPE.Match(text).Value);
            XmlNamespaceManager nsm = new XmlNamespaceManager(request.NameTable);
            nsm.AddNamespace("s", SOAP12_NAMESPACE);
            nsm.AddNamespace("a", ADDRESSING_NAMESPACE);
            XmlElement operation = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", nsm);
            XmlNode messageId = request.SelectSingleNode("/s:Envelope/s:Header/a:MessageID", nsm);
            string name = operation.LocalName;

            Action<XmlWriter> result = null;
            string fault = null;
            if (ns == LEAINFO_NAMESPACE)
            {
                string challenge = i_device.NewChallenge();
                result = name == "GetChallenge"
                    ? (Action<XmlWriter>)(w => Elements(w, ns, "GetChallengeResult", "Challenge", challenge, "SessionId", Guid.NewGuid().ToString("N")))
                    : w => w.WriteElementString("GetAuthTypeResult", ns, "SMS");
            }
            else if (!string.IsNullOrEmpty(i_device.Refusal))
            {
                fault = i_device.Refusal;
            }
            else if (ns == LEA_NAMESPACE && !i_device.Authentic(Value(Child(operation, "Credential"), "Credential")))
            {
                fault = SimulatedDevice.LEA_FAULT_AUTH;
            }
            else
            {
                result = SettingOperation(i_device, ns, name, operation, ref fault);
            }
            if (ns != LEAINFO_NAMESPACE) i_device.Record(name, fault);

            string envelope = Write(w =>
            {
                w.WriteStartElement("s", "Envelope", SOAP12_NAMESPACE);
                w.WriteAttributeString("xmlns", "a", null, ADDRESSING_NAMESPACE);
                if (messageId != null)
                {
                    w.WriteStartElement("s", "Header", SOAP12_NAMESPACE);
                    w.WriteElementString("Action", ADDRESSING_NAMESPACE, ns + name + (fault == null ? "Response" : "Fault"));
                    w.WriteElementString("RelatesTo", ADDRESSING_NAMESPACE, messageId.InnerText);
                    w.WriteEndElement();
                }
                w.WriteStartElement("s", "Body", SOAP12_NAMESPACE);
                if (fault != null)
                {
                    // The sub-code is the fault's "<prefix>-<code>"; 073 splits it at the hyphen.
                    string[] parts = fault.Split(new[] { '-' }, 3);
                    w.WriteStartElement("s", "Fault", SOAP12_NAMESPACE);
                    w.WriteStartElement("s", "Code", SOAP12_NAMESPACE);
                    w.WriteElementString("s", "Value", SOAP12_NAMESPACE, "s:Sender");
                    w.WriteStartElement("s", "Subcode", SOAP12_NAMESPACE);
                    w.WriteElementString("s", "Value", SOAP12_NAMESPACE, XmlConvert.EncodeLocalName(parts[0] + (parts.Length > 1 ? "-" + parts[1] : string.Empty)));
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteStartElement("s", "Reason", SOAP12_NAMESPACE);
                    w.WriteStartElement("s", "Text", SOAP12_NAMESPACE);
                    w.WriteAttributeString("xml", "lang", null, "en");
                    w.WriteString(fault);
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                else
                {
                    w.WriteStartElement(name + "Response", ns);
                    if (result != null) result(w);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            });
            int status = fault == null ? 200 : 500;
            if (ns == LEAINFO_NAMESPACE)
            {
                Reply(i_context, status, "application/soap+xml; charset=utf-8", envelope);
                return;
            }
            // MTOM, as the binding of 073's proxies reads it: one root part holding the envelope.
            string boundary = "uuid:" + Guid.NewGuid().ToString();
            Reply(i_context, status,
                "multipart/related; type=\"application/xop+xml\"; boundary=\"" + boundary + "\"; start=\"<root@standin>\"; start-info=\"application/soap+xml\"",
                "--" + boundary + "\r\nContent-ID: <root@standin>\r\nContent-Transfer-Encoding: 8bit\r\n"
                + "Content-Type: application/xop+xml;charset=utf-8;type=\"application/soap+xml\"\r\n\r\n" + envelope + "\r\n--" + boundary + "--\r\n");
        }

        /// <summary>The LEA and e-comm operations: the device does the request and the answer is written.</summary>
        private static Action<XmlWriter> SettingOperation(SimulatedDevice i_device, string i_ns, string i_name, XmlElement i_operation, ref string o_fault)
        {
            bool lea = i_ns == LEA_NAMESPACE;
            string type = Value(i_operation, "Type") ?? string.Empty;
            string id = null;
            switch (i_name)
            {
                case "ExportDataA":
                    id = lea ? i_device.ExportSettingData(!type.StartsWith("FORCE"), Bags(i_operation, "TargetApplications", "ApplicationId"))
                        : i_device.EagleRequest(i_name, Value(i_operation, "Service"), null);
                    break;
                case "ImportDataA":
                    id = lea ? i_device.ImportSettingData(!type.StartsWith("FORCE"), type.Contains("CLEAN"), Bags(i_operation, "DataBags", "SourceApplicationId"))
                        : i_device.EagleRequest(i_name, Value(i_operation, "Service"), Bytes(i_operation, "Data"));
                    break;
                case "EraseDataA":
                    XmlElement ids = Child(i_operation, "ApplicationIds");
                    List<string> appIds = null;
                    if (ids != null && ids.HasChildNodes)
                    {
                        appIds = new List<string>();
                        foreach (XmlNode node in ids.ChildNodes) appIds.Add(node.InnerText);
                    }
                    id = lea ? i_device.EraseSettingData(appIds) : i_device.EagleRequest(i_name, Value(i_operation, "Service"), null);
                    break;
                case "GetPublicKey":
                    string[] key = i_device.PublicKey();
                    return w => Elements(w, i_ns, "PublicKey", "Modulus", key[0], "Exponent", key[1]);
            }
            if (id != null) return w => w.WriteElementString(i_name + "Result", i_ns, id);

            SettingRequest request = i_device.Request(Value(i_operation, "RequestId"), i_name == "DeleteResult" || i_name == "CancelRequest");
            switch (i_name)
            {
                case "GetState":
                    return w => Elements(w, i_ns, "GetStateResult", "Message", request == null ? "Failure" : "Success",
                        "Detail", request == null ? "SubCode=\"STATE-RequestError\", Reason=\"no such request\"" : null);
                case "GetResult":
                    if (request == null) break;
                    return w =>
                    {
                        w.WriteStartElement("GetResultResult", i_ns);
                        if (!lea) Elements(w, i_ns, null, "Data", Convert.ToBase64String(request.Data ?? new byte[0]));
                        else
                        {
                            w.WriteStartElement("ApplicationResults", i_ns);
                            foreach (string[] app in request.Results)
                            {
                                Elements(w, i_ns, "ApplicationResult", "ApplicationId", app[0], "Result", app[1] == null ? "OK" : "NG", "State", app[1]);
                            }
                            w.WriteEndElement();
                            w.WriteStartElement("DataBags", i_ns);
                            foreach (SettingDataBag bag in request.Bags)
                            {
                                Elements(w, i_ns, "DataBag", "SourceApplicationId", bag.ApplicationId, "ExportedData", Convert.ToBase64String(bag.Data),
                                    "ExportedDataSize", bag.Data.Length.ToString(), "RDL", Convert.ToBase64String(bag.Rdl ?? new byte[0]),
                                    "RDLSize", (bag.Rdl ?? new byte[0]).Length.ToString());
                            }
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    };
                case "DeleteResult":
                case "CancelRequest":
                    return w => w.WriteElementString(i_name + "Result", i_ns, request == null ? "false" : "true");
            }
            o_fault = i_name == "GetResult" ? "STATE-RequestError-no such request" : "INVALID-OperationError-" + i_name + " is not supported";
            return null;
        }

        /// <summary>The device's setting data in its state (base64): each application's, the preference and the configuration (call under Lock).</summary>
        private static void WriteSettings(XmlWriter i_writer, SimulatedDevice i_device)
        {
            foreach (KeyValuePair<string, byte[]> data in i_device.SettingData)
            {
                i_writer.WriteStartElement("settingData");
                i_writer.WriteAttributeString("application", data.Key);
                i_writer.WriteString(Convert.ToBase64String(data.Value));
                i_writer.WriteEndElement();
            }
            if (i_device.Preference != null) i_writer.WriteElementString("preference", Convert.ToBase64String(i_device.Preference));
            if (i_device.Configuration != null) i_writer.WriteElementString("configuration", Convert.ToBase64String(i_device.Configuration));
        }

        /// <summary>The application entries of a LEA request (targets or data bags).</summary>
        private static List<SettingDataBag> Bags(XmlElement i_operation, string i_list, string i_idName)
        {
            List<SettingDataBag> bags = new List<SettingDataBag>();
            XmlElement list = Child(i_operation, i_list);
            if (list == null) return bags;
            foreach (XmlNode node in list.ChildNodes)
            {
                XmlElement item = node as XmlElement;
                if (item == null) continue;
                bags.Add(new SettingDataBag { ApplicationId = Value(item, i_idName), Data = Bytes(item, "ExportedData"), Rdl = Bytes(item, "RDL") });
            }
            return bags;
        }

        /// <summary>An element with child elements of the given names and values (a null value is left out; a null name writes the children alone).</summary>
        private static void Elements(XmlWriter i_writer, string i_ns, string i_name, params string[] i_children)
        {
            if (i_name != null) i_writer.WriteStartElement(i_name, i_ns);
            for (int i = 0; i + 1 < i_children.Length; i += 2)
            {
                if (i_children[i + 1] != null) i_writer.WriteElementString(i_children[i], i_ns, i_children[i + 1]);
            }
            if (i_name != null) i_writer.WriteEndElement();
        }

        private static XmlElement Child(XmlElement i_parent, string i_name)
        {
            if (i_parent == null) return null;
            foreach (XmlNode node in i_parent.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == i_name) return (XmlElement)node;
            }
            return null;
        }

        private static string Value(XmlElement i_parent, string i_name)
        {
            XmlElement child = Child(i_parent, i_name);
            return child == null ? null : child.InnerText;
        }

        private static byte[] Bytes(XmlElement i_parent, string i_name)
        {
            string value = Value(i_parent, i_name);
            return value == null ? null : Convert.FromBase64String(value);
        }
    }
}
