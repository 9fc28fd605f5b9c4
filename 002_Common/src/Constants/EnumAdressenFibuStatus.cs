/*
 * Implicit values run None 0, New 1, Edit 2, Commited 3; None is the default.
 */
namespace Common.Constants
{
    public enum EnumAdressenFibuStatus
    {
        None,
        New,
        Edit,
        Commited
    }
}
