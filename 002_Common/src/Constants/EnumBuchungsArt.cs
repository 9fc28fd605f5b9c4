/*
 * Booking kinds 0 to 5, with Keine as the default 0.
 */
namespace Common.Constants
{
    public enum EnumBuchungsArt
    {
        Keine = 0,
        Bank = 1,
        Akonto = 2,
        Automatisch = 3,
        ExternerBeleg = 4,
        Korrektur = 5,
    }
}
