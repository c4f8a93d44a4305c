// Stand-in for the maker's upgrade web service (digiCentral.Website, reached by the program's
// ServiceSoapClient at App.config's http://localhost:8732/Service.asmx): SOAP 1.1 over HTTP,
// written by hand. It answers from its data folder: upgrades.json lists the application versions
// on offer, Firmware/*.bin the firmware files (layout in FirmwareFile.cs). Both are read anew for
// each request. Tests can run it in-process: new Website(prefix, folder).Start(), then Dispose().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace WebsiteStandIn
{
    public class Website : IDisposable
    {
        public const string DefaultPrefix = "http://localhost:8732/";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        // The contract's namespace, as in src/digiCardResort/digiCentral/Website/ServiceSoap.cs.
        static readonly XNamespace Ns = "http://tempuri.org/";

        readonly HttpListener listener = new HttpListener();

        /// <param name="prefix">The HttpListener prefix, ending in "/"; the service answers POSTs below it.</param>
        /// <param name="dataDirectory">The folder holding upgrades.json and Firmware; by default the program's own.</param>
        public Website(string prefix = DefaultPrefix, string dataDirectory = null)
        {
            Prefix = prefix;
            DataDirectory = dataDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            listener.Prefixes.Add(prefix);
        }

        public string Prefix { get; private set; }

        public string DataDirectory { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                var operation = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                var values = operation.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
                reply = new XElement(Ns + (operation.Name.LocalName + "Response"), Operate(operation.Name.LocalName, values).Where(v => v.Value != null).Select(v => new XElement(Ns + v.Key, v.Value)));
            }
            catch (Exception ex)
            {
                context.Response.StatusCode = 500;
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
            }
            var bytes = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", null) + Environment.NewLine +
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", reply)));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The reply's fields in the contract's order; a null value is left out.</summary>
        IEnumerable<KeyValuePair<string, object>> Operate(string operation, Dictionary<string, string> request)
        {
            var major = int.Parse(request["major"]);
            var minor = int.Parse(request["minor"]);
            switch (operation)
            {
                case "IsApplicationUpgradeAvailable":
                case "GetApplicationUpgrade":
                case "GetApplicationUpgradeChecksum":
                    var application = FindApplication(request["applicationTitle"], major, minor);
                    if (operation == "IsApplicationUpgradeAvailable")
                        return Fields(operation + "Result", application != null);
                    var fields = Fields(operation + "Result", application?.Url, "newMajor", application?.Major ?? 0, "newMinor", application?.Minor ?? 0);
                    return operation == "GetApplicationUpgrade" ? fields : fields.Concat(Fields("fileChecksum", application?.Checksum));
                case "IsFirmwareUpgradeAvailable":
                    return Fields(operation + "Result", FindFirmware(request["serialNumber"], major, minor) != null);
                case "GetFirmwareUpgrade":
                    var path = FindFirmware(request["serialNumber"], major, minor);
                    return Fields(operation + "Result", path == null ? null : Convert.ToBase64String(File.ReadAllBytes(path)));
                case "GetFirmwareFilename":
                    return Fields(operation + "Result", Path.GetFileName(FindFirmware(request["serialNumber"], major, minor)));
            }
            throw new InvalidOperationException("Unknown operation " + operation);
        }

        static IEnumerable<KeyValuePair<string, object>> Fields(params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                yield return new KeyValuePair<string, object>((string)namesAndValues[i], namesAndValues[i + 1]);
        }

        /// <summary>The newest version on offer for the title, if it is newer than major.minor.</summary>
        Application FindApplication(string title, int major, int minor)
        {
            var upgrades = JsonConvert.DeserializeObject<Upgrades>(File.ReadAllText(Path.Combine(DataDirectory, "upgrades.json")));
            return upgrades.Applications.Where(a => a.Title == title && (a.Major > major || (a.Major == major && a.Minor > minor)))
                .OrderByDescending(a => a.Major).ThenByDescending(a => a.Minor).FirstOrDefault();
        }

        /// <summary>The newest firmware file of the same edition (major), newer than major.minor and
        /// allowed for the serial number; null if there is none.</summary>
        string FindFirmware(string serialNumber, int major, int minor)
        {
            var directory = Path.Combine(DataDirectory, "Firmware");
            if (!Directory.Exists(directory))
                return null;
            return Directory.GetFiles(directory, "*.bin").Select(path => new { path, file = FirmwareFile.Read(path) })
                .Where(f => f.file != null && f.file.Major == major && f.file.Minor > minor && (f.file.SerialNumbers.Length == 0 || f.file.SerialNumbers.Contains(serialNumber)))
                .OrderByDescending(f => f.file.Minor).Select(f => f.path).FirstOrDefault();
        }

        class Upgrades
        {
            public List<Application> Applications { get; set; }
        }

        class Application
        {
            public string Title { get; set; }
            public int Major { get; set; }
            public int Minor { get; set; }
            public string Url { get; set; }
            public string Checksum { get; set; }
        }
    }
}
