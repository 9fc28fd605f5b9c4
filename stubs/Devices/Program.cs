// Stand-in for the network devices that CommonFramework.Kamera and CommonFramework.Kennzeichenerkennung
// talk to: the snapshot cameras (HTTP camera, Mobotix) and the licence-plate readers (Arivo,
// HikVision, Mobotix LPR). The real devices cannot be had here. This program answers their HTTP
// requests on 127.0.0.1 only, computed from what it is given: the snapshot is the image it was
// handed, or one it draws showing the latest plate; the plate readers report the plates given to
// it, each in its device's format.
//
// Start:  mono Devices.exe [--port 8090] [--user U --password P] [--plate TEXT[@GATE]]...
//                          [--image FILE] [--size WxH]
// Routes (Basic authentication is required when --user and --password are given):
//   GET  /snapshot.jpg                                   snapshot as JPEG (HTTP camera, Mobotix)
//   PUT  /snapshot.jpg                                   hands the stand-in the image to deliver
//   POST /plates?gate=NAME                               gives a plate (body text) seen at gate NAME
//   GET  /arivo/events                                   Arivo: JSON list of events, newest first
//   POST /ISAPI/Traffic/channels/1/vehicleDetect/plates  HikVision: ISAPI Plates XML, oldest first
//   GET  /api/json/messages                              Mobotix: messages JSON, oldest first
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Devices
{
    public sealed class DeviceStandIn : IDisposable
    {
        private sealed class Sighting
        {
            public string Plate;
            public string Gate;
            public DateTime Time;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<Sighting> _sightings = new List<Sighting>();
        private readonly object _sync = new object();

        public int Port { get; private set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>Image handed to the stand-in (any format GDI+ reads); null draws one.</summary>
        public byte[] Image { get; set; }
        public Size DrawSize { get; set; } = new Size(640, 480);
        /// <summary>Receives one line per request when set.</summary>
        public TextWriter Log { get; set; }

        public string BaseUrl => "http://127.0.0.1:" + Port + "/";

        /// <summary>Port 0 takes a free port.</summary>
        public DeviceStandIn(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
        }

        public void AddPlate(string plate, string gate)
        {
            lock (_sync)
                _sightings.Add(new Sighting { Plate = plate, Gate = string.IsNullOrEmpty(gate) ? "einfahrt" : gate, Time = DateTime.Now });
        }

        public void Start()
        {
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Thread thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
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
                try { context = _listener.GetContext(); }
                catch (Exception) { return; } // listener closed

                try { Handle(context); }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Log?.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);

            if (!string.IsNullOrEmpty(User) && !IsAuthorized(request.Headers["Authorization"]))
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Device\"");
                Reply(context, 401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
                return;
            }

            string route = request.HttpMethod + " " + request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            switch (route)
            {
                case "GET /snapshot.jpg":
                    Reply(context, 200, "image/jpeg", Snapshot());
                    break;
                case "PUT /snapshot.jpg":
                    Image = ReadBody(request);
                    Reply(context, 200, "text/plain", new byte[0]);
                    break;
                case "POST /plates":
                    AddPlate(Encoding.UTF8.GetString(ReadBody(request)).Trim(), request.QueryString["gate"]);
                    Reply(context, 200, "text/plain", new byte[0]);
                    break;
                case "GET /arivo/events":
                    Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(ArivoEvents()));
                    break;
                case "POST /isapi/traffic/channels/1/vehicledetect/plates":
                    ReadBody(request); // AfterTime with picTime 0: every plate is listed
                    Reply(context, 200, "application/xml", Encoding.UTF8.GetBytes(HikVisionPlates()));
                    break;
                case "GET /api/json/messages":
                    Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(MobotixMessages()));
                    break;
                default:
                    Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                    break;
            }
        }

        private bool IsAuthorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            string pair = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            return pair == User + ":" + Password;
        }

        /// <summary>The handed image re-encoded as JPEG, else a drawn one with the latest plate.</summary>
        private byte[] Snapshot()
        {
            Bitmap bitmap;
            if (Image != null)
                bitmap = new Bitmap(new MemoryStream(Image));
            else
            {
                Sighting last;
                lock (_sync)
                    last = _sightings.Count > 0 ? _sightings[_sightings.Count - 1] : null;
                bitmap = new Bitmap(DrawSize.Width, DrawSize.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Font font = new Font(FontFamily.GenericSansSerif, DrawSize.Height / 8f, GraphicsUnit.Pixel))
                {
                    g.Clear(Color.SteelBlue);
                    g.FillRectangle(Brushes.White, DrawSize.Width / 8, DrawSize.Height * 3 / 8, DrawSize.Width * 3 / 4, DrawSize.Height / 4);
                    g.DrawString(last?.Plate ?? "-", font, Brushes.Black, DrawSize.Width / 8 + 4, DrawSize.Height * 3 / 8 + 4);
                    g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SystemFonts.DefaultFont, Brushes.White, 4, 4);
                }
            }
            using (bitmap)
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        private List<Sighting> Sightings()
        {
            lock (_sync)
                return new List<Sighting>(_sightings);
        }

        private string ArivoEvents()
        {
            List<Sighting> list = Sightings();
            list.Reverse();
            StringBuilder sb = new StringBuilder("[");
            foreach (Sighting s in list)
            {
                if (sb.Length > 1) sb.Append(',');
                // Every event has confidence 1.0, direction "in" and type "enter". A real reader
                // reports the confidence and direction it measured.
                sb.Append("{\"vehicle\":{\"id\":").Append(s.Time.Ticks)
                  .Append(",\"lpr\":{\"id\":").Append(Json(s.Plate)).Append(",\"type\":\"lpr\",\"confidence\":1.0},\"qr\":null,\"nfc\":null,\"pin\":null}")
                  .Append(",\"gateway\":{\"gate\":").Append(Json(s.Gate)).Append(",\"direction\":\"in\"}")
                  .Append(",\"timestamp\":\"").Append(s.Time.ToString("yyyy-MM-ddTHH:mm:ss.ffffff")).Append("\",\"type\":\"enter\"}");
            }
            return sb.Append(']').ToString();
        }

        private string HikVisionPlates()
        {
            XNamespace ns = "http://www.hikvision.com/ver20/XMLSchema";
            XElement root = new XElement(ns + "Plates", new XAttribute("version", "2.0"));
            // Every plate is reported on lane 1 with direction "forward", whatever gate it was
            // seen at. A real camera reports the lane and direction it saw.
            foreach (Sighting s in Sightings())
                root.Add(new XElement(ns + "Plate",
                    new XElement(ns + "captureTime", s.Time.ToString("yyyyMMdd'T'HHmmsszzz").Replace(":", "")),
                    new XElement(ns + "plateNumber", s.Plate),
                    new XElement(ns + "picName", s.Time.ToString("yyyyMMddHHmmssffff")),
                    new XElement(ns + "laneNo", 1),
                    new XElement(ns + "direction", "forward")));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" + root.ToString();
        }

        private string MobotixMessages()
        {
            List<Sighting> list = Sightings();
            StringBuilder sb = new StringBuilder("{\"VaxALPR\":{");
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append('"').Append(i).Append("\":{\"@type\":\"event\",\"eventType\":\"VaxALPR\",\"plate\":").Append(Json(list[i].Plate))
                  .Append(",\"plateutf8\":").Append(Json(list[i].Plate))
                  .Append(",\"date\":\"").Append(list[i].Time.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")).Append("\"}");
            }
            return sb.Append("}}").ToString();
        }

        private static string Json(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static byte[] ReadBody(HttpListenerRequest request)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                request.InputStream.CopyTo(stream);
                return stream.ToArray();
            }
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8090;
            string user = null, password = null, image = null;
            Size size = new Size(640, 480);
            List<string> plates = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--plate": plates.Add(args[i + 1]); break;
                    case "--image": image = args[i + 1]; break;
                    case "--size":
                        string[] wh = args[i + 1].Split('x');
                        size = new Size(int.Parse(wh[0]), int.Parse(wh[1]));
                        break;
                    default: throw new ArgumentException("Unbekannte Option: " + args[i]);
                }
            }

            using (DeviceStandIn devices = new DeviceStandIn(port) { User = user, Password = password, DrawSize = size, Log = Console.Out })
            {
                if (image != null)
                    devices.Image = File.ReadAllBytes(image);
                foreach (string plate in plates)
                {
                    int at = plate.LastIndexOf('@');
                    devices.AddPlate(at < 0 ? plate : plate.Substring(0, at), at < 0 ? null : plate.Substring(at + 1));
                }
                devices.Start();
                Console.WriteLine("Device stand-in listening on " + devices.BaseUrl + " (Ctrl+C to stop)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
