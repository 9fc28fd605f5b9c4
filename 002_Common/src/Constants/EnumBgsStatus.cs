/*
 * Status values 0 to 5, with Offen as the default 0.
 */
namespace Common.Constants
{
    public enum EnumBgsStatus
    {
        Offen = 0,
        Freigegeben = 1,
        Abgeschlossen = 2,
        Importiert = 3,
        Fehlerhaft = 4,
        Storniert = 5,
    }
}
