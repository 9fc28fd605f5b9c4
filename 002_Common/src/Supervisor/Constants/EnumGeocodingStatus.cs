/*
 * Geocoding outcomes 0 to 4; NichtCodiert is 0 and therefore the default.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumGeocodingStatus
  {
    NichtCodiert = 0,
    AdresseCodiert = 1,
    MehrAlsEineAdresseGefunden = 2,
    KeineAdresseGefunden = 3,
    Error = 4
  }
}
