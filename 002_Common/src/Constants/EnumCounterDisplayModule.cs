/*
 * Modules for counter display. After ErzeugerAuftrag 9, the implicit members continue as ADB 10,
 * OEBgs 11 and Kassenbuch 12.
 */
namespace Common.Constants
{
    public enum EnumCounterDisplayModule
    {
        BitteWaehlen = 0,
        Fakturierung = 1,
        Entsorgerauftrag = 2,
        Adressen = 3,
        FakturierungTest = 4,
        FakturierungEingang = 5,
        Vertrag = 6,
        FakturierungIntern = 7,
        Wiegescheine = 8,
        ErzeugerAuftrag = 9,
        ADB,
        OEBgs,
        Kassenbuch,
    }
}
