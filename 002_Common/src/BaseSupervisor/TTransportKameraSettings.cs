/*
 * Serializable settings bundle carrying a preview mode and a trigger value together with lists of
 * cameras and output files. Both lists start empty rather than null, so callers can add to them at
 * once. Kamera and Output are plain holders whose constructors copy every argument into a public
 * field.
 */
using CommonFramework.Kamera;
using System;
using System.Collections.Generic;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TTransportKameraSettings
    {
        public int vorschauModus;
        public int kameraTrigger;
        public List<Kamera> kameras = new List<Kamera>();
        public List<Output> outputs = new List<Output>();
    }

    [Serializable]
    public class Kamera
    {
        public EnumKameraArt art;
        public string name;
        public string url;
        public string benutzer;
        public string passwort;
        public int waageNr;
        public bool drucken;

        /// <summary>
        /// drucken is optional and is false when a caller omits it; every other argument is stored
        /// exactly as passed.
        /// </summary>
        public Kamera(EnumKameraArt art, string name, string url, string benutzer, string passwort, int waageNr, bool drucken = false)
        {
            this.art = art;
            this.name = name;
            this.url = url;
            this.benutzer = benutzer;
            this.passwort = passwort;
            this.waageNr = waageNr;
            this.drucken = drucken;
        }
    }

    [Serializable]
    public class Output
    {
        public string art;
        public string dateiname;
        public bool overwrite;

        public Output(string art, string dateiname, bool overwrite)
        {
            this.art = art;
            this.dateiname = dateiname;
            this.overwrite = overwrite;
        }
    }
}
