/*
 * Contact salutations; Herr is 0 and thus the default, and Leer is 2.
 */
namespace Common.Constants
{
    public enum EnumApAnrede
    {
        Herr = 0,
        Frau = 1,
        Leer = 2
    }
}
