/*
 * Source systems 1 to 7 with explicit values, with NotDefined = 0 as the default.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumTelematikSystem
  {
    NotDefined = 0,
    DavidAuftragApp = 1,
    TomTom = 2,
    Moba = 3,
    MSM = 4,
    Funkwerk = 5,
    DavidPortalShop = 6,
    SchnittstellenImport = 7
  }
}
