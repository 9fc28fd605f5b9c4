/*
 * Defines what every camera shares: a name, a scale number and a kind read from a config node,
 * plus an abstract TakeAPhoto that each subclass implements. Subclasses call base.LoadFromXML
 * first, then read their own child nodes through the shared lookup helper, and fetch images
 * through ReadPhoto.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace CommonFramework.Kamera
{
    public abstract class BaseKamera
    {
        public string Name { get; set; }

        public int WaageNr { get; set; }

        public virtual EnumKameraArt Art { get; }

        public virtual void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");
            Name = GetInnerTextFromNodeCaseInsensitive(xmlNode, "Name");
            // A missing WaageNr node gives an empty string here, which is passed on with 0 as the
            // fallback.
            WaageNr = DavidHelperUtil.TConvertHelper.ToInt32D(GetInnerTextFromNodeCaseInsensitive(xmlNode, "WaageNr"), 0);
        }

        public abstract KameraOutputData TakeAPhoto();

        #region Protected methods

        protected internal static string GetInnerTextFromNodeCaseInsensitive(System.Xml.XmlNode xmlNode, string nodeName)
        {
            // Only direct children are searched, and the first name that matches ignoring case
            // wins, so NAME and name both match; no match returns an empty string, not null.
            nodeName = nodeName.ToLower();
            System.Xml.XmlNode node = xmlNode.ChildNodes
                                                .Cast<System.Xml.XmlNode>()
                                                .Where(o => o.Name.ToLower() == nodeName)
                                                .FirstOrDefault();
            if (node != null)
                return node.InnerText;

            return string.Empty;
        }

        /// <summary>
        /// Reads the response into memory and releases it, so the photo keeps the format the camera
        /// sent. A response that is not an image makes the Bitmap constructor throw.
        /// </summary>
        protected static Bitmap ReadPhoto(WebRequest request)
        {
            MemoryStream buffer = new MemoryStream();
            using (WebResponse response = request.GetResponse())
                response.GetResponseStream().CopyTo(buffer);
            // The buffer is rewound so the Bitmap decodes from the first byte, and it is not
            // disposed because a Bitmap built on a stream needs that stream for its whole life.
            buffer.Position = 0;
            return new Bitmap(buffer);
        }

        #endregion

        public override string ToString()
        {
            return (Name ?? "Unbekannt");
        }

    }
}
