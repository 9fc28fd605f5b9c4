/*
 * Container modes: Undefiniert 0, which is the default, then Bestand 1 and Bewegung 2.
 */
namespace Common.Constants
{
    public enum EnumContainerModus
    {
        Undefiniert = 0,
        Bestand = 1,
        Bewegung = 2,
    }
}
