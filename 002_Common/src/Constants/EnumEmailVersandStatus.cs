/*
 * Email sending states 0 to 6, with Offen as the default 0.
 */
namespace Common.Constants
{
    public enum EnumEmailVersandStatus
    {
        Offen = 0,
        Outlookversand = 1,
        WirdGesendet = 2,
        Gesendet = 3,
        Fehlgeschlagen = 4,
        KeineDaten = 5,
        TestEmail = 6
    }
}
