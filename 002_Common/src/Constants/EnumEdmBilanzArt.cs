/*
 * Defines two balance-report kinds: a long-backed set of large codes and an int variant numbered 0
 * to 2.
 */
namespace Common.Constants
{
    public enum EnumEdmBilanzArt : long
    {
        Jahresabfallbilanzmeldung = 9008390100400,
        Leermeldung = 9008390121726,
        Zusammenfassung = 9008390103876,
        Auszug = 9008390103883,
    }
    /// <summary>
    /// Zusammenfassung and Auszug share names with the long enum but not values, so convert between
    /// the two by name, not by cast.
    /// </summary>
    public enum EnumEdmBilanzArtDavid
    {
        Jahresbilanz = 0,
        Zusammenfassung = 1,
        Auszug = 2,
    }
}
