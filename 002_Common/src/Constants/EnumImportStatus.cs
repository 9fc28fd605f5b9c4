/*
 * Import outcomes 0 to 4, with KeinImport as the default 0.
 */
namespace Common.Constants
{
    public enum EnumImportStatus
    {
        KeinImport = 0,
        Importiert = 1,
        Warnung = 2,
        Fehler = 3,
        BereitsVorhanden = 4
    }
}
