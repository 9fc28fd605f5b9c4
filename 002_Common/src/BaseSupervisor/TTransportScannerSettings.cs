/*
 * Serializable holder of scanner settings: device and paper format names, tray port, resolution,
 * and colour, duplex and feeder flags. The constructor takes the port first, unlike the field
 * order, so arguments must follow its parameter order.
 */
using System;

namespace Common.BaseSupervisor
{
    [Serializable]
    public class TTransportScannerSettings
    {
        public string scanner;
        public string papierformat;
        public int scanTrayPort;
        public int aufloesung;
        public bool farbe;
        public bool duplex;
        public bool feeder;

        public TTransportScannerSettings(int scanTrayPort, string scanner, string papierformat, int aufloesung, bool farbe, bool duplex, bool feeder)
        {
            this.scanTrayPort = scanTrayPort;
            this.scanner = scanner;
            this.papierformat = papierformat;
            this.aufloesung = aufloesung;
            this.farbe = farbe;
            this.duplex = duplex;
            this.feeder = feeder;
        }
    }
}
