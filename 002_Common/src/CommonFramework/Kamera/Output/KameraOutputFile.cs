/*
 * Saves the photo to a path built from placeholders and leaves an existing file alone unless
 * Overwrite is set.
 */
using Common.BaseObject;
using DavidHelperUtil;
using System;
using System.IO;
using System.Xml;
using Common.Constants;

namespace CommonFramework.Kamera.Output
{
    public sealed class KameraOutputFile : BaseKameraOutput
    {
        public string Filename { get; set; }
        public bool Overwrite { get; set; }

        public override void Execute(KameraOutputData data, TBaseObject baseObj)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            string filename = data.ReplacePlaceholders(Filename);

            // With Overwrite false, a second photo taken in the same second under
            // #Datum#_#Uhrzeit# is not saved.
            if (!File.Exists(filename) || Overwrite)
                data.Photo.Save(filename);
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");

            Filename = GetInnerTextFromNodeCaseInsensitive(xmlNode, "filename");
            // overwrite is read with false as the fallback, so a missing node keeps existing
            // files.
            Overwrite = TConvertHelper.ToBoolean(GetInnerTextFromNodeCaseInsensitive(xmlNode, "overwrite"), false);
        }
    }
}
