using System;
using System.Text;
using System.Net;
using System.Drawing;
using DavidUtil;
using System.Xml;

namespace CommonFramework.Kamera
{
    /// <summary>
    /// Camera that fetches one still image from WebCamURL per call.
    /// </summary>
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

        public string Benutzer;

        public string Passwort;


        /// <summary>
        /// Reads the base fields plus webCamURL.
        /// </summary>
        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");

            base.LoadFromXML(xmlNode);

            WebCamURL = GetInnerTextFromNodeCaseInsensitive(xmlNode, "webCamURL");
        }

        public override KameraOutputData TakeAPhoto()
        {
            WebRequest request = WebRequest.Create(WebCamURL);
            // Basic authentication is sent only when both user and password are non-blank.
            // Otherwise the request goes out without credentials.
            if (!string.IsNullOrWhiteSpace(Benutzer) && !string.IsNullOrWhiteSpace(Passwort))
            {
                // Credentials are "user:password" in ISO-8859-1, Base64-encoded. For example,
                // "a:b" becomes "YTpi".
                string auth = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(Benutzer + ":" + Passwort));
                request.Headers.Add("Authorization", "Basic " + auth);
            }
            // The image is scaled down to about 256 KB. A response that is not an image makes the
            // Bitmap constructor throw. The response and the unscaled photo are released here; an
            // image that needs no scaling is copied, as it must not outlive its stream.
            using (WebResponse response = request.GetResponse())
            using (Bitmap photo = new Bitmap(response.GetResponseStream()))
            {
                Image scaled = TImageHelper.ScaleDownToKb(photo, 256);
                return new KameraOutputData(scaled == photo ? new Bitmap(photo) : (Bitmap)scaled);
            }
        }

    }
}
