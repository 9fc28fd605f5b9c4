/*
 * Declares the public camera kinds 0 to 4 and an internal two-member output kind.
 */
namespace CommonFramework.Kamera
{
  public enum EnumKameraArt
  {
    http = 0,
    mobotix = 1,
    HikVision = 2,
    Arivo = 3,
    MobotixLPR = 4
  }

  internal enum enumOutputArt
  {
    dateianhang = 0,
    festplatte = 1
  }
}
