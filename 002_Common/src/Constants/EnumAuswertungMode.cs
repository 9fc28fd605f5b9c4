/*
 * Evaluation modes with unrelated explicit codes and NotSupported at -1; 0 has no member, so an
 * unset value matches nothing.
 */
namespace Common.Constants
{
    public enum EnumAuswertungMode
    {
        NotSupported = -1,

        Analyse = 11836,

        AnnahmeDispo = 20777,

        Addressen = 19076,

        Betriebstagebuch = 19119,

        EntAuftrag = 20242,

        Lagerort = 11834,

        Rechnung = 19164,

        Wartung = 19263,
    }
}
