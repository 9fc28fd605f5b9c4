/*
 * Backed by long because every code exceeds int.MaxValue; casting to int would overflow.
 */
namespace Common.Constants
{
    public enum EnumEdmQuantification : long
    {
        M = 9008390100004,
        C = 9008390100011,
        E = 9008390100028,

    }
}
