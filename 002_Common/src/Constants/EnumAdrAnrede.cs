/*
 * Address salutations with Leer as 0, unlike EnumApAnrede, where Leer is 2.
 */
namespace Common.Constants
{
    public enum EnumAdrAnrede
    {
        Leer = 0,
        Herr = 1,
        Frau = 2,
        Familie = 3
    }
}
