/*
 * Each value is the EnumAbrechnungsweg value plus one; for example, Eingangsbeleg 1 becomes 2,
 * which leaves 0 for None.
 */
namespace Common.Constants
{
    public enum EnumAbrechnungswegFilter
    {
        None = 0,
        Ausgangsbeleg = 1,
        Eingangsbeleg = 2,
        AusgangsUndEingangsbeleg = 3,
        OhneAbrechnung = 4,
    }
}
