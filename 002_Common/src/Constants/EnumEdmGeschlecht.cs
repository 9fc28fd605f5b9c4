/*
 * Codes start at 1, so the default value 0 matches no member.
 */
namespace Common.Constants
{
    public enum EnumEdmGeschlecht
    {
        Maennlich = 1,
        Weiblich= 2,
    }
}
