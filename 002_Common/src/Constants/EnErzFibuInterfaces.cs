/*
 * Interface choices with None at -1, so the default value 0 is Leistungsverfahren.
 */
namespace Common.Constants
{
    public enum EnErzFibuInterfaces
    {
        None = -1,
        Leistungsverfahren = 0,
        LENA = 1,
        Schachtofen = 2,
    }
}
