/*
 * Container size units; Ton is 0 and therefore the default.
 */
namespace Common.Constants
{
    public enum EnumContainerTypGroesse
    {
        Ton = 0,
        Cbm = 1,
    }
}
