/*
 * Holds a single code, SaveError, which is also the default 0.
 */
namespace Common.Constants
{
    public enum EnumErrorCodes
    {
        SaveError = 0,
    }
}
