/*
 * Export outcomes 0 to 4, with KeinExport as the default 0.
 */
namespace Common.Constants
{
    public enum EnumExportStatus
    {
        KeinExport = 0,
        Exportiert = 1,
        Warnung = 2,
        Fehler = 3,
        BereitsExportiert = 4
    }
}
