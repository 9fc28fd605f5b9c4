/*
 * Billing routes with Undefined at -1, so default(EnumAbrechnungsweg) is Ausgangsbeleg.
 */
namespace Common.Constants
{
    public enum EnumAbrechnungsweg
    {
        Undefined = -1,
        Ausgangsbeleg = 0,
        Eingangsbeleg = 1,
        AusgangsUndEingangsbeleg = 2,
        OhneAbrechnung = 3
    }
}
