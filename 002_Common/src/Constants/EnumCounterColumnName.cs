/*
 * Counter column names; implicit values run from CountValue 0 through Belegnummer 7.
 */
namespace Common.Constants
{
    public enum EnumCounterColumnName
    {
        CountValue = 0,
        Typ,
        IsEingang,
        WiegeTyp,
        DebitorNr,
        KreditorNr,
        IsBar,
        Belegnummer
    }
}
