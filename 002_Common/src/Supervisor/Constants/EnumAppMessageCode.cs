/*
 * App message codes with explicit values 0 to 39 and no gaps, so casting any integer in that range
 * yields a defined member, and None = 0 is the default. Appending after ContaineraktionKeinBestand
 * at 40 keeps the run unbroken. Reusing a number would make two names compare equal.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumAppMessageCode
  {
    None = 0,
    LeistungNeu = 1,
    LeistungAbweichend = 2,
    LeistungGeloescht = 3,
    ContainerNummerUnbekannt = 4,
    SpeicherFehler = 5,
    Bemerkung = 6,
    AbbruchAktion = 7,
    AbbruchAuftrag = 8,
    ContainerAktionNeu = 9,
    FehlerBeiRechnungserstellung = 10,
    ContainerTypNummerUnbekannt = 11,
    KundeUnbekannt = 12,
    AnschriftUnbekannt = 13,
    UngueltigeZahlungsbedingung = 14,
    ContainerTypAbweichend = 15,
    ContainerNrAbweichend = 16,
    ContainerInhaltAbweichend = 17,
    ContainerKeinInhalt = 18,
    FehlerBeiLieferscheindruck = 19,
    BewertungProzentInkorrekt = 20,
    BewertungMengeUeberstiegen = 21,
    BewertungNichtDurchgefuehrt = 22,
    BewertungNichtNoetig = 23,
    LagerortAbweichend = 24,
    AnnahmeVerweigert = 25,
    Mengenaufteilung = 26,
    MengenaufteilungHeader = 27,
    BGSNummerUnbekannt = 28,
    BGSUebernommen = 29,
    BGSNichtUebernommen = 30,
    BGSBereitsvorhanden = 31,
    ErledigungVerhindert = 32,
    Erledigt = 33,
    SpeicherFehlerGespeichert = 34,
    ContainerNeuAngelegt = 35,
    PluginResponse = 36,
    BildErfasst = 37,
    EntsorgerGewechselt = 38,
    ContaineraktionKeinBestand = 39,
  }
}
