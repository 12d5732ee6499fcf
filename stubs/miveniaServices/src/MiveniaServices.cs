// Stand-in for the maker's online services, which cannot be had: the query-file web service
// (lorneRa's lorneRaService.LorneRa: GetVersions, GetVersionsForKeyword, CountDownload, UploadFile),
// the query-file download (HTTP GET of RemoteDownloadPath + name, a zip holding SD.csv) and the debug
// service (MiveniaDebugService.Upload(byte[], DebugInfo), used by the diagnose dialogs of 010 and 012).
// One HttpListener on this machine answers their SOAP 1.1 calls from a folder of query files:
//   <folder>/queryfiles.xml   the list (name, approved, date, description, attributes, author, downloads)
//   <folder>/<name>           each query file (the SD.csv text: one "name;statement;description" a line)
//   <folder>/debug/           each diagnostics upload as <n>.zip with its DebugInfo as <n>.xml
// Start: mono miveniaServices.exe [folder] [prefix ...]   (default: queryfiles beside the exe, http://127.0.0.1:8080/)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace com.mivenia.stubs.services
{
    public class QueryFileEntry
    {
        public string DateiName;
        public bool Approved;
        public DateTime DatePublished;
        public string Description;
        public string Attributes;
        public string Author;
        public int Downloads;
    }

    public class MiveniaServices : IDisposable
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string IndexName = "queryfiles.xml";
        private static readonly XmlSerializer IndexSerializer = new XmlSerializer(typeof(List<QueryFileEntry>));

        private readonly string _folder;
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();

        public MiveniaServices(string folder, params string[] prefixes)
        {
            _folder = folder;
            foreach (var prefix in prefixes)
                _listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queryfiles");
            var prefixes = args.Length > 1 ? args.Skip(1).ToArray() : new[] { "http://127.0.0.1:8080/" };
            using (var server = new MiveniaServices(folder, prefixes))
            {
                server.Start();
                Console.WriteLine("mivenia services stand-in: " + Path.GetFullPath(folder) + " on " + string.Join(" ", prefixes));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "miveniaServices" }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener closed
                }
                try
                {
                    lock (_lock)
                    {
                        if (context.Request.HttpMethod == "GET")
                            Download(context);
                        else
                            Soap(context);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(context.Request.Url + ": " + e.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        // GET .../<name>: the query file as a zip holding SD.csv; 404 when it is not there.
        private void Download(HttpListenerContext context)
        {
            var name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
            var entry = ReadIndex().FirstOrDefault(f => f.DateiName == name);
            if (entry == null || !File.Exists(Path.Combine(_folder, name)))
            {
                context.Response.StatusCode = 404;
                return;
            }
            var buffer = new MemoryStream();
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
            using (var sd = zip.CreateEntry("SD.csv").Open())
            {
                var data = File.ReadAllBytes(Path.Combine(_folder, name));
                sd.Write(data, 0, data.Length);
            }
            context.Response.ContentType = "application/zip";
            context.Response.ContentLength64 = buffer.Length;
            buffer.WriteTo(context.Response.OutputStream);
        }

        private void Soap(HttpListenerContext context)
        {
            var request = new XmlDocument();
            request.Load(context.Request.InputStream);
            var call = request.GetElementsByTagName("Body", SoapNs).OfType<XmlElement>().First()
                .ChildNodes.OfType<XmlElement>().First();
            string result;
            try
            {
                result = Answer(call);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                WriteEnvelope(context, w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", "soap:Server");
                    w.WriteElementString("faultstring", e.Message);
                    w.WriteElementString("detail", "");
                    w.WriteEndElement();
                });
                return;
            }
            WriteEnvelope(context, w =>
            {
                w.WriteStartElement(call.LocalName + "Response", call.NamespaceURI);
                if (result != null)
                {
                    w.WriteStartElement(call.LocalName + "Result", call.NamespaceURI);
                    w.WriteRaw(result);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            });
        }

        // The answer of one call as the inner XML of its result element (null for a void call).
        // The parameters are taken in the order of the client's method.
        private string Answer(XmlElement call)
        {
            var files = ReadIndex();
            var parts = call.ChildNodes.OfType<XmlElement>().ToArray();
            var args = parts.Select(e => e.InnerText).ToArray();
            switch (call.LocalName)
            {
                case "GetVersions":
                    return FileInfos(files, call.NamespaceURI);
                case "GetVersionsForKeyword":
                    var word = args[0];
                    return FileInfos(files.Where(f => new[] { f.DateiName, f.Description, f.Attributes, f.Author }
                        .Any(s => s != null && s.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0)), call.NamespaceURI);
                case "CountDownload":
                    var name = args[0];
                    var entry = files.FirstOrDefault(f => f.DateiName == name);
                    if (entry == null)
                        throw new FileNotFoundException("Die Datei ist nicht vorhanden: " + name);
                    entry.Downloads++;
                    WriteIndex(files);
                    return null;
                case "UploadFile":
                    // (dateiName, data, description, attributes, author); the data arrives as
                    // Globals.ZipFile made it: a zip holding SD.csv.
                    var fileName = Path.GetFileName(args[0]);
                    using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(args[1]))))
                    using (var sd = zip.GetEntry("SD.csv").Open())
                    using (var target = File.Create(Path.Combine(_folder, fileName)))
                        sd.CopyTo(target);
                    files.RemoveAll(f => f.DateiName == fileName);
                    files.Add(new QueryFileEntry
                    {
                        DateiName = fileName,
                        Approved = true,
                        DatePublished = DateTime.Now,
                        Description = args[2],
                        Attributes = args[3],
                        Author = args[4]
                    });
                    WriteIndex(files);
                    return null;
                case "Upload":
                    // Diagnostics: the zip and its DebugInfo, side by side under the next number.
                    var debug = Directory.CreateDirectory(Path.Combine(_folder, "debug")).FullName;
                    var number = Directory.GetFiles(debug, "*.zip").Length + 1;
                    File.WriteAllBytes(Path.Combine(debug, number + ".zip"), Convert.FromBase64String(args[0]));
                    File.WriteAllText(Path.Combine(debug, number + ".xml"), parts[1].OuterXml, new UTF8Encoding(false));
                    return null;
                default:
                    throw new NotSupportedException("Unbekannte Operation: " + call.LocalName);
            }
        }

        // StructureQueryFileInfo[]: CountQueries is the number of queries (lines) in the file.
        private string FileInfos(IEnumerable<QueryFileEntry> files, string ns)
        {
            var text = new StringBuilder();
            using (var w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
            {
                foreach (var f in files)
                {
                    var path = Path.Combine(_folder, f.DateiName);
                    w.WriteStartElement("StructureQueryFileInfo", ns);
                    w.WriteElementString("DateiName", ns, f.DateiName);
                    w.WriteElementString("Approved", ns, XmlConvert.ToString(f.Approved));
                    w.WriteElementString("DatePublished", ns, XmlConvert.ToString(f.DatePublished, XmlDateTimeSerializationMode.RoundtripKind));
                    w.WriteElementString("Description", ns, f.Description);
                    w.WriteElementString("Attributes", ns, f.Attributes);
                    w.WriteElementString("Author", ns, f.Author);
                    w.WriteElementString("CountQueries", ns, XmlConvert.ToString(File.Exists(path)
                        ? File.ReadAllLines(path).Count(l => l.Trim().Length > 0) : 0));
                    w.WriteEndElement();
                }
            }
            return text.ToString();
        }

        private static void WriteEnvelope(HttpListenerContext context, Action<XmlWriter> body)
        {
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (var w = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private List<QueryFileEntry> ReadIndex()
        {
            var path = Path.Combine(_folder, IndexName);
            if (!File.Exists(path))
                return new List<QueryFileEntry>();
            using (var s = File.OpenRead(path))
                return (List<QueryFileEntry>)IndexSerializer.Deserialize(s);
        }

        private void WriteIndex(List<QueryFileEntry> files)
        {
            using (var s = File.Create(Path.Combine(_folder, IndexName)))
                IndexSerializer.Serialize(s, files);
        }
    }
}
