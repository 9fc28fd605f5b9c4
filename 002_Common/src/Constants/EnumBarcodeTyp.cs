/*
 * Barcode kinds 0 to 4, with Keine_Barcode as the default 0.
 */
namespace Common.Constants
{
    public enum EnumBarcodeTyp
    {
        Keine_Barcode = 0,
        Code39 = 1,
        QR_Code = 2,
        EAN_128 = 3,
        Code128 = 4,
    }
}
