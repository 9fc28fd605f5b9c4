/*
 * Fetches one still image from a camera URL with optional Basic authentication and returns it
 * unscaled in KameraOutputData. Its LoadFromXML also reads benutzer and passwort, so a config file
 * can carry the credentials.
 */
using System;
using System.Text;
using System.Net;
using System.Drawing;
using DavidUtil;
using System.Xml;

namespace CommonFramework.Kamera
{
    public sealed class KameraMobotix : BaseKamera
    {
        public override EnumKameraArt Art
        {
            get
            {
                return EnumKameraArt.mobotix;
            }
        }

        public string WebCamURL { get; set; }
        public string Benutzer;
        public string Passwort;

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");

            base.LoadFromXML(xmlNode);

            WebCamURL = GetInnerTextFromNodeCaseInsensitive(xmlNode, "webCamURL");
            Benutzer = GetInnerTextFromNodeCaseInsensitive(xmlNode, "benutzer");
            Passwort = GetInnerTextFromNodeCaseInsensitive(xmlNode, "passwort");
        }

        public override KameraOutputData TakeAPhoto()
        {
            WebRequest request = WebRequest.Create(WebCamURL);
            // Both values must be non-blank for the Authorization header, so an empty passwort
            // node in config sends the request without one.
            if (!string.IsNullOrWhiteSpace(Benutzer) && !string.IsNullOrWhiteSpace(Passwort))
            {
                string auth = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(Benutzer + ":" + Passwort));
                request.Headers.Add("Authorization", "Basic " + auth);
            }
            return new KameraOutputData(ReadPhoto(request));
        }
    }
}
