/*
 * Value 0 is Beides, so an unset value reads as Beides rather than Drucken or Buchen.
 */
namespace Common.Constants
{
    public enum EnumBuchungskennzeichen
    {
        Beides = 0,
        Drucken = 1,
        Buchen = 2,
        Variabel = 3,
    }
}
