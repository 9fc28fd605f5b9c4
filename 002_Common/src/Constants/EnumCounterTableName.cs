/*
 * Counter tables numbered 0 to 12 with Undefined at -1, so default(EnumCounterTableName) is
 * Rechnung, not Undefined.
 */
namespace Common.Constants
{
    public enum EnumCounterTableName
    {
        Undefined = -1,
        Rechnung = 0,
        EntAuftrag = 1,
        Addressen = 2,
        RechnungTest = 3,
        RechnungEingang = 4,

        /// <summary>
        /// 2020-04-08
        /// </summary>
        RechnungIntern = 5,
        /// <summary>
        /// VertragPosGrouped at 6 continues the explicit sequence right after RechnungIntern 5.
        /// </summary>
        VertragPosGrouped = 6,
        Vertrag = 7,
        Auftrag = 8,
        Abfalldatenblatt = 9,
        OEBgs = 10,
        Kassenbuch = 11,
        KassenbuchEintrag = 12
    }
}
