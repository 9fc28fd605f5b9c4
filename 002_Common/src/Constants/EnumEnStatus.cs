/*
 * Approval states 0 to 2, with NichtGenehmig as the default.
 */
namespace Common.Constants
{
    public enum EnumEnStatus
    {
        NichtGenehmig = 0,
        Genehmig = 1,
        Abgeschlossen = 2
    }
}
