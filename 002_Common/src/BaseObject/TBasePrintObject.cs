/*
 * Holds a print job, with report bytes, printer name, position, size and two flags, and copies it
 * field by field to and from TTransportPrintObject for transport.
 */
using AltSerialize;
using System;
namespace Common.BaseObject {
    /// <summary>
    /// Druckauftrag mit Report, Drucker und Position
    /// </summary>
    public class TBasePrintObject {
        public byte[] ReportStream;

        /// <summary>
        /// Der Name des Druckers
        /// </summary>
        public string PrinterName;

        /// <summary>
        /// Assigns the same ReportStream array to the transport object instead of copying its
        /// bytes, so changes to one array are seen through both.
        /// </summary>
        public TTransportPrintObject Pack() {
            TTransportPrintObject trans = new TTransportPrintObject();
            trans.ReportStream = this.ReportStream;
            trans.PrinterName = PrinterName;
            trans.XPos = XPos;
            trans.YPos = YPos;
            trans.Width = Width;
            trans.Height = Height;
            trans.AbsolutePos = AbsolutePos;
            trans.EnableScale = EnableScale;
            return trans;
        }

        public void Unpack(TTransportPrintObject trans) {
            ReportStream = trans.ReportStream;
            PrinterName = trans.PrinterName;
            XPos = trans.XPos;
            YPos = trans.YPos;
            Width = trans.Width;
            Height = trans.Height;
            AbsolutePos = trans.AbsolutePos;
            EnableScale = trans.EnableScale;
        }

        public Double XPos;
        public Double YPos;
        public Double Width;
        public Double Height;
        public bool AbsolutePos;
        public bool EnableScale;
    }
}
