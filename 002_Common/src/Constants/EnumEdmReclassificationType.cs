/*
 * Reclassification kinds as long-backed codes, each above int.MaxValue of 2,147,483,647, so
 * holding them needs a 64-bit field. Members are listed in ascending value order, and the default
 * 0 has no name.
 */
namespace Common.Constants
{
    public enum EnumEdmReclassificationType : long
    {
        AusstufungEinzelcharge = 9008390113394,
        AusstufungWiederkehrenderAbfall = 9008390113400,
        AusstufungAbfallstrom = 9008390113417,
        AusstufungEinzelchargeDeponierung = 9008390113424,
        AusstufungWiederkehrenderAbfallDeponierung = 9008390113431,
        AusstufungAbfallstromDeponierung = 9008390113448,
        Vermischung = 9008390113455,
        Eingangskontrolle = 9008390118559,
        SonstigeUeberpruefung = 9008390118566,
        RuecknahmeBaurestmassenAusLohnarbeit = 9008390118573,
    }
}
