/*
 * Fourteen list types, 0 to 13, with the same names and values as EnumKommentarListTyp, so the two
 * convert through their integers without losing the name.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumCustomListTypes
  {
    Allgemein = 0,
    AuftragAbbruch = 1,
    ContainerAbbruch = 2,
    ContainerBemerkung = 3,
    AkontoAbbruch = 4,
    AkontoBemerkung = 5,
    EntsorgungAbbruch = 6,
    EntsorgungBemerkung = 7,
    VerbleibAbbruch = 8,
    VerbleibBemerkung = 9,
    DienstleistungAbbruch = 10,
    DienstleistungBemerkung = 11,
    BemerkungHofApp = 12,
    LeistungenListe = 13,
  }
}
