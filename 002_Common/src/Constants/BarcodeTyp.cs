using System.Collections.Generic;

namespace Common.Constants
{
    /// <summary>
    /// Statische Klasse für alle verfügbaren Barcode Typen für frontend Verwendung und Konvertierung
    /// </summary>
    public static class BarcodeTyp 
    {
        /// <summary>
        /// Dictionary mit allen in List & Label verfügbaren Barcode Typen. 
        /// Key: Enum der Barcodes
        /// Value: Bezeichnung, die der Schnittstelle übergeben wird für den jeweiligen Barcode
        /// </summary>
        public static Dictionary<EnumBarcodeTyp, string> llBarcodeTypes = new Dictionary<EnumBarcodeTyp, string>
        {
            {EnumBarcodeTyp.Keine_Barcode, string.Empty},
            {EnumBarcodeTyp.Code39,"Code 39"},
            {EnumBarcodeTyp.QR_Code, "QRCode"},
            {EnumBarcodeTyp.EAN_128,"EAN-128"},
            {EnumBarcodeTyp.Code128,"Code128" }
        };
    }
}
