/*
 * Filter value types start at 1: String 1, Datetime 2, Int 3, Bool 4. The default 0 has no name.
 */
namespace Common.Constants
{
    public enum EnumFilterTypXls
    {
        String = 1,
        Datetime,
        Int,
        Bool,
    }
}
