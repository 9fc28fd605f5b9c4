/*
 * Values 0 to 4 track release and 5 to 8 track closing. Numeric order is not a progression:
 * WirdAbgeschlossen 7 comes after AbschließenErfolgreich 6.
 */
namespace Common.Constants
{
    public enum EnumAuftragFreigabeStatus
    {
        NichtFreigegeben = 0,
        WirdFreigegeben = 1,
        FreigabeErfolgreich = 2,
        FreigabeFehlgeschlagen = 3,
        ManuelleFreigabe = 4,
        NichtAbgeschlossen = 5,
        AbschließenErfolgreich = 6,
        WirdAbgeschlossen = 7,
        AbschließenFehlgeschlagen = 8
    }
}
