/*
 * Names eleven order states with explicit values 0 to 10, so reordering the members would not
 * change any number.
 */
namespace CommonFramework
{
  public enum EnKrwOrderState
  {
    Empfangen = 0,
    Bestaetigt = 1,
    Angelegt = 2,
    Aktualisiert = 3,
    Ausgefuehrt = 4,
    Fakturiert = 5,
    ImportFehler = 6,
    ExportFehler = 7,
    Storniert = 8,
    KeinMapping = 9,
    Versendet = 10
  }
}
