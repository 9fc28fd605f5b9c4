/*
 * Storage modes with AusMandant as 0 and therefore the default.
 */
namespace Common.Constants
{
    public enum EnumAdressenLagerart
    {
        AusMandant = 0,
        Lagerort = 1,
        Raster = 2,
        Strangverwaltung = 3
    }
}
