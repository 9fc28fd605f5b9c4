/*
 * Interface kinds with explicit values: 1 to 25 without gaps, TestDummy at 99, and two entries
 * from 10000. Because every value is explicit, the source order, which differs from the numeric
 * order, does not affect any value.
 */
using Common.Constants;

namespace Common.Supervisor.Constants
{
  public enum EnumInterfaceType
  {
    NotDefined = 0,
    HofApp = 1,
    WiegeApp = 2,
		SelbstverwiegungApp = 3,
		AuftragApp = 4,
    PortalShop = 5,
		Bewertung = 6,
    HofAppZwei = 7,
    Schnittstelle = 8,
    Aval = 9,
    RLG = 10,
    GoPortal = 11,
    SAPWaage = 12,
    Lightcycle = 13,
    SAPXmlExport = 14,
    KRW = 15,
    CleverWaste = 16,
    Yard = 17,
    As400Sap = 18,
    EDMSynchronisierung = 19,
    ZUGFeRD = 20,
    OASscaleo = 21,
    WMEWiegescheinExport = 22,
    ZEDAL = 23,
    Diamant4 = 24,
    FahrerApp = 25,

    FTP_ProgrammVersionen = 10000,
    FTP_DavidUpdateManager = 10001,
    
    TestDummy = 99,
  }
}
