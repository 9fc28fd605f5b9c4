/*
 * Comparison operators 1 to 6; 0 is the BitteWaehlen placeholder and the default.
 */
namespace Common.Constants
{
    public enum EnumCompareSigns
    {
        BitteWaehlen = 0,
        Gleich = 1,
        Ungleich = 2,
        Groesser = 3,
        Kleiner = 4,
        GroesserGleich = 5,
        KleinerGleich = 6
    }
}
