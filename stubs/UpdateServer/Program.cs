// Stand-in for the product's update server, which is not here. It answers what the updater
// (001_ClientAutoUpdater, ServerCommunication.cs) calls on it:
// - the SOAP web service: Ping, and ExecuteCustomCommand with the BinaryFormatter bytes of
//   Common's TCustomCommand (GetPing, GetPackageVersion, GetPackageFileName, GetServerSetting),
//   answered with the BinaryFormatter bytes of the result;
// - the download folder Download/Packages/ under the same root (every other GET is a file there).
// The packages it holds are the *.zip files in <root>/Download/Packages (stubs/make-packages.sh
// builds them); its own settings are the appSettings of UpdateServer.exe.config.
// Listens on 127.0.0.1 only. Start: mono UpdateServer.exe <root> [port, default 18080]
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;
using Common.Supervisor.BaseObject;

namespace UpdateServer
{
    internal static class Program
    {
        private static string Root;

        private static string PackageFolder
        {
            get { return Path.Combine(Root, "Download", "Packages"); }
        }

        private static void Main(string[] args)
        {
            Root = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            string Port = args.Length > 1 ? args[1] : "18080";

            var Listener = new HttpListener();
            Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Listener.Start();
            Console.WriteLine("Update server stand-in on http://127.0.0.1:{0}/, packages in {1}", Port, PackageFolder);

            while (true)
            {
                var Context = Listener.GetContext();
                try
                {
                    if (Context.Request.HttpMethod == "POST")
                        AnswerSoap(Context);
                    else
                        AnswerFile(Context);
                }
                catch (Exception Ex)
                {
                    Console.WriteLine("Exception: {0}", Ex.Message);
                }
                finally
                {
                    Context.Response.Close();
                }
            }
        }

        #region Web-Service

        /// <summary>
        /// Beantwortet einen SOAP-Aufruf im Namensraum, in dem er kam.
        /// </summary>
        private static void AnswerSoap(HttpListenerContext Context)
        {
            var Request = XDocument.Load(Context.Request.InputStream);
            XNamespace Soap = Request.Root.Name.Namespace;
            var Call = Request.Root.Element(Soap + "Body").Elements().First();
            XNamespace Ns = Call.Name.Namespace;
            string Method = Call.Name.LocalName;

            XElement Body;
            try
            {
                var Response = new XElement(Ns + (Method + "Response"));
                if (Method == "ExecuteCustomCommand")
                {
                    var Command = (TCustomCommand)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(Call.Elements().First().Value)));
                    object Result = ExecuteCustomCommand(Command);
                    Console.WriteLine("{0}({1}) -> {2}", Command.Name, string.Join(", ", Command.Parameter ?? new object[0]), Result ?? "NULL");
                    Response.Add(new XElement(Ns + "ExecuteCustomCommandResult", Convert.ToBase64String(SerializeToBytes(Result))));
                }
                else if (Method == "Ping")
                {
                    Console.WriteLine("Ping");
                }
                else
                {
                    throw new Exception(string.Format("Unbekannte Methode \"{0}\".", Method));
                }
                Body = Response;
            }
            catch (Exception Ex)
            {
                Console.WriteLine("{0}: {1}", Method, Ex.Message);
                Context.Response.StatusCode = 500;
                Body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", Ex.Message));
            }

            var Envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", Body)));
            byte[] Data = Encoding.UTF8.GetBytes(Envelope.ToString(SaveOptions.DisableFormatting));
            Context.Response.ContentType = "text/xml; charset=utf-8";
            Context.Response.ContentLength64 = Data.Length;
            Context.Response.OutputStream.Write(Data, 0, Data.Length);
        }

        private static object ExecuteCustomCommand(TCustomCommand Command)
        {
            switch (Command.Name)
            {
                case "GetPing":
                    return true;
                case "GetPackageVersion":
                    return string.Join("|", GetPackages());
                case "GetPackageFileName":
                    // Leer, wenn der Server das Paket nicht hat.
                    string Package = Command.Parameter[0] as string;
                    return GetPackages().Contains(Package) ? Package + ".zip" : string.Empty;
                case "GetServerSetting":
                    string Value = ConfigurationManager.AppSettings[Command.Parameter[0] as string];
                    bool Flag;
                    return bool.TryParse(Value, out Flag) ? (object)Flag : Value;
                default:
                    throw new Exception(string.Format("Unbekanntes Kommando \"{0}\".", Command.Name));
            }
        }

        /// <summary>
        /// Die Pakete, die der Server hält: die Namen der Zip-Dateien im Paketordner, z.B. Client_2.
        /// </summary>
        private static string[] GetPackages()
        {
            if (!Directory.Exists(PackageFolder))
                return new string[0];

            return Directory.GetFiles(PackageFolder, "*.zip").Select(Path.GetFileNameWithoutExtension).OrderBy(o => o).ToArray();
        }

        private static byte[] SerializeToBytes(object Data)
        {
            if (Data == null)
                return new byte[0];

            var Stream = new MemoryStream();
            new BinaryFormatter().Serialize(Stream, Data);
            return Stream.ToArray();
        }

        #endregion

        #region Download

        private static void AnswerFile(HttpListenerContext Context)
        {
            string FilePath = Path.GetFullPath(Path.Combine(Root, Uri.UnescapeDataString(Context.Request.Url.AbsolutePath).TrimStart('/')));
            Console.WriteLine("GET {0}", Context.Request.Url.AbsolutePath);

            FileStream File = null;
            try
            {
                if (FilePath.StartsWith(Root))
                    File = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
            }
            catch (IOException)
            {
            }

            if (File == null)
            {
                Context.Response.StatusCode = 404;
                return;
            }

            using (File)
            {
                Context.Response.ContentType = "application/octet-stream";
                Context.Response.ContentLength64 = File.Length;
                File.CopyTo(Context.Response.OutputStream);
            }
        }

        #endregion
    }
}
