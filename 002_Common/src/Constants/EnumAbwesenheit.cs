/*
 * Three absence levels; the default value 0 is Gesamt, not Keine.
 */
namespace Common.Constants
{
    public enum EnumAbwesenheit
    {
        Gesamt = 0,
        Partiell = 1,
        Keine = 2,
    }
}
