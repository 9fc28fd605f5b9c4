/*
 * Fetches one still image over HTTP from a configured URL, with optional Basic authentication, and
 * shrinks it before wrapping it in KameraOutputData. The URL comes from config or from
 * KameraManager, which also fills the credential fields.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Drawing;
using DavidUtil;
using System.Xml;

namespace CommonFramework.Kamera
{
    public sealed class KameraHttpCam : BaseKamera
    {
        public override EnumKameraArt Art
        {
            get
            {
                return EnumKameraArt.http;
            }
        }

        public string WebCamURL { get; set; }

        /// <summary>
        /// Benutzer and Passwort are plain fields set by KameraManager; LoadFromXML here reads only
        /// the URL besides the base values.
        /// </summary>
        public string Benutzer;

        public string Passwort;


        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");

            base.LoadFromXML(xmlNode);

            WebCamURL = GetInnerTextFromNodeCaseInsensitive(xmlNode, "webCamURL");
        }

        public override KameraOutputData TakeAPhoto()
        {
            WebRequest request = WebRequest.Create(WebCamURL);
            // The header is sent only when both values are non-blank; for user a and password b it
            // carries the Base64 of the Latin-1 bytes of a:b.
            if (!string.IsNullOrWhiteSpace(Benutzer) && !string.IsNullOrWhiteSpace(Passwort))
            {
                string auth = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(Benutzer + ":" + Passwort));
                request.Headers.Add("Authorization", "Basic " + auth);
            }
            // The image is scaled down to about 256 KB as JPEG.
            Bitmap photo = ReadPhoto(request);
            Image scaled = TImageHelper.ScaleDownToKb(photo, 256);
            // A different object back means a smaller copy was made; the same object means the
            // photo is kept as it was read.
            if (scaled != photo)
            {
                // The smaller photo is encoded again in the camera's format, and the two bitmaps are
                // released.
                MemoryStream buffer = new MemoryStream();
                // RawFormat is read from the original before it is disposed two lines later, and
                // the buffer stays open for the new Bitmap.
                scaled.Save(buffer, photo.RawFormat);
                buffer.Position = 0;
                scaled.Dispose();
                photo.Dispose();
                photo = new Bitmap(buffer);
            }
            return new KameraOutputData(photo);
        }

    }
}
