/*
 * Button kinds; implicit values run from NeuePosition 0 through NeueGruppe 4.
 */
namespace Common.Constants
{
    public enum EnumCustomNewButtons
    {
        NeuePosition = 0,
        NeueUnterposition,
        Material,
        Chargen,
        NeueGruppe,
    }
}
