/*
 * Wraps one photo with a metadata dictionary and fills text templates from that dictionary.
 */
using DavidUtil;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace CommonFramework.Kamera
{
    public sealed class KameraOutputData
    {
        public Dictionary<string, string> Metadaten { get; private set; }

        public Bitmap Photo { get; private set; }

        public KameraOutputData(Bitmap bitmap)
        {
            if (bitmap == null) throw new ArgumentNullException("bitmap");

            // Datum and Uhrzeit come from local time at construction, as yyyyMMdd and HHmmss;
            // callers may add more keys, such as Key or Wiegung.
            var now = DateTime.Now;

            Metadaten = new Dictionary<string, string>();
            Metadaten.Add("Datum", now.ToString("yyyyMMdd"));
            Metadaten.Add("Uhrzeit", now.ToString("HHmmss"));

            Photo = bitmap;
        }

        public string ReplacePlaceholders(string text)
        {
            if (text == null) throw new ArgumentNullException("text");

            // Platzhalter sind in der Form #Name#
            StringBuilder sb = new StringBuilder(text);
            foreach (var item in Metadaten)
            {
                string value = item.Value;
                if (value == null)
                    value = string.Empty;
                sb.Replace("#" + item.Key + "#", value);
            }
            // Any # left after the known keys is removed, so #Datum#_#Wiegung#.jpg without a
            // Wiegung entry becomes the date digits followed by _Wiegung.jpg.
            sb.Replace("#", string.Empty);

            return sb.ToString();
        }

    }
}
