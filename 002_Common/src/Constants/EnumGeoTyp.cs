/*
 * Geo object kinds, implicitly 0 to 3, from Adresse to ZielAdresse.
 */
namespace Common.Constants
{
    public enum EnumGeoTyp
    {
        Adresse,
        Fahrzeug,
        StartAdresse,
        ZielAdresse
    }
}
