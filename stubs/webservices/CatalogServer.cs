// Stand-in server for the catalog and file-transfer web services, the package download site and
// the internet, on HttpListener bound to 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace WebServices
{
    /// <summary>
    /// Answers SOAP posts to either service from the data file, read once at the start, serves
    /// the package files under /packages/CONTENTID/, and answers any other GET with 200.
    /// </summary>
    public sealed class CatalogServer : IDisposable
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string RuleNamespace = "http://schemas.example/imaging/con/webinstallupdate/2011/06/14";
        const string RuleAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz!.";
        const string Base64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

        readonly HttpListener m_listener = new HttpListener();
        readonly CatalogData m_data;

        public CatalogServer(int port, string dataFile)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            DataFile = dataFile;
            m_data = CatalogData.Load(dataFile);
            m_listener.Prefixes.Add(BaseUrl);
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public string DataFile { get; }

        public void Dispose()
        {
            m_listener.Close();
        }

        void Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            try
            {
                var path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "POST")
                {
                    AnswerSoap(context, m_data);
                }
                else if (path.StartsWith("/packages/"))
                {
                    ServePackage(context.Response, m_data, int.Parse(path.Split('/')[2]));
                }
                else
                {
                    Write(context.Response, "text/plain", "OK");
                }
            }
            catch (Exception e)
            {
                // A client that dropped the connection ends this answer only: once the headers
                // are out, the status can no longer be set.
                Console.Error.WriteLine(e);
                try { context.Response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        void AnswerSoap(HttpListenerContext context, CatalogData data)
        {
            var envelope = new XmlDocument();
            envelope.Load(context.Request.InputStream);
            var body = envelope.GetElementsByTagName("Body", Soap)[0].ChildNodes.OfType<XmlElement>().First();
            object response;
            switch (body.LocalName)
            {
                case "GetOSLanguageCountryId":
                    var ids = Read<GetOSLanguageCountryIdRequest>(body);
                    response = new GetOSLanguageCountryIdResponse { GetOSLanguageCountryIdResult = SystemIds(data, ids) };
                    break;
                case "GetCatalogByOid":
                    response = new GetCatalogByOidResponse { GetCatalogByOidResult = Catalog(data, Read<GetCatalogByOidRequest>(body)) };
                    break;
                case "GetDownloadContent":
                    var content = Read<GetDownloadContentRequest>(body);
                    response = new GetDownloadContentResponse { GetDownloadContentResult = Download(data, content.ContentIds) };
                    break;
                default:
                    context.Response.StatusCode = 500;
                    return;
            }

            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(response.GetType()).Serialize(writer, response);
            }
            Write(context.Response, "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>" + text + "</soap:Body></soap:Envelope>");
        }

        static T Read<T>(XmlElement element)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(element));
        }

        static SystemIdType SystemIds(CatalogData data, GetOSLanguageCountryIdRequest request)
        {
            var os = data.OperatingSystems.FirstOrDefault(x => x.Name == request.OS);
            var language = data.Languages.FirstOrDefault(x => x.Name == request.Language);
            var country = data.Countries.FirstOrDefault(x => x.Name == request.Country);
            if (os == null || language == null || country == null)
            {
                return null;
            }
            return new SystemIdType { OSId = os.Id, LanguageId = language.Id, CountryId = country.Id };
        }

        static CCatalog Catalog(CatalogData data, GetCatalogByOidRequest request)
        {
            var contentTypes = request.ContentTypes.Split(',');
            var packages = (data.Packages ?? new PackageData[0])
                .Where(p => contentTypes.Contains(p.ContentType))
                .Select(p => new Package
                {
                    Id = p.Id,
                    Rule = new Rule { RuleScript = Encode(p.RuleScript ?? RuleOf(p)) },
                    Content = new PackageContent { ContentId = p.ContentId.ToString() }
                })
                .ToArray();
            return new CCatalog { Count = packages.Length, Packages = packages };
        }

        /// <summary>The package's WebInstallUpdate rule, as the catalog's clients read it.</summary>
        static string RuleOf(PackageData package)
        {
            XNamespace ns = RuleNamespace;
            return new XElement(ns + "WebInstallUpdate",
                new XElement(ns + "PackageVersion",
                    new XElement(ns + "Version", package.Version),
                    new XElement(ns + "DateCode", package.Date)),
                new XElement(ns + "ProductName", package.ProductName),
                new XElement(ns + "ProductInstanceId", package.InstanceId),
                new XElement(ns + "ProductModels",
                    (package.Models ?? new string[0]).Select(m => new XElement(ns + "Model", new XElement(ns + "Name", m)))))
                .ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The catalog's rule-script encoding: base 64 in its own alphabet, of text padded with
        /// spaces to whole groups of three bytes.
        /// </summary>
        static string Encode(string rule)
        {
            var bytes = Encoding.ASCII.GetBytes(rule.PadRight((rule.Length + 2) / 3 * 3));
            return new string(Convert.ToBase64String(bytes).Select(c => RuleAlphabet[Base64Alphabet.IndexOf(c)]).ToArray());
        }

        DownloadContent Download(CatalogData data, string contentIds)
        {
            var contents = contentIds.Split(',')
                .Select(id => (data.Packages ?? new PackageData[0]).FirstOrDefault(p => p.ContentId.ToString() == id.Trim()))
                .Where(p => p != null)
                .Select(p =>
                {
                    var file = PackageFile(p);
                    string checkSum;
                    using (var md5 = MD5.Create())
                    using (var stream = File.OpenRead(file))
                    {
                        checkSum = string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("X2")));
                    }
                    return new DownloadFiles
                    {
                        ContentId = p.ContentId,
                        FileCount = 1,
                        Files = new[]
                        {
                            new DownloadFile
                            {
                                FileSize = new FileInfo(file).Length.ToString(),
                                FileLocation = BaseUrl + "packages/" + p.ContentId + "/" + Path.GetFileName(file),
                                FileCheckSum = checkSum
                            }
                        }
                    };
                })
                .ToArray();
            return new DownloadContent { Count = contents.Length, Contents = contents };
        }

        string PackageFile(PackageData package)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(DataFile), package.File));
        }

        void ServePackage(HttpListenerResponse response, CatalogData data, int contentId)
        {
            var package = data.Packages.FirstOrDefault(p => p.ContentId == contentId);
            if (package == null)
            {
                response.StatusCode = 404;
                return;
            }
            var bytes = File.ReadAllBytes(PackageFile(package));
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            int chunk = package.BytesPerSecond > 0 ? Math.Max(1, package.BytesPerSecond / 10) : bytes.Length;
            for (int offset = 0; offset < bytes.Length; offset += chunk)
            {
                response.OutputStream.Write(bytes, offset, Math.Min(chunk, bytes.Length - offset));
                response.OutputStream.Flush();
                if (package.BytesPerSecond > 0)
                {
                    Thread.Sleep(100);
                }
            }
        }

        static void Write(HttpListenerResponse response, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
