/*
 * Report kinds grouped by tens: invoices 10s, orders 20s, analyses 30s, persons 40s, storage 50s.
 * Chargen takes 51 implicitly, and the default 0 has no name.
 */
namespace Common.Constants
{
    public enum EnumAuswertungen
    {
        Unbekannt = -1,

        Rechnungsdaten = 10,
        Rechnungspositionsdaten = 11,
        Umsatz = 12,

        Auftragsdaten = 20,
        Auftragspositionsdaten = 21,
        Summen = 22,

        Analysedaten = 30,
        Analysepositionsdaten = 31,
        Analysenzusammenfassung = 32,

        Fremdpersonal = 40,
        Besucher = 41,

        Lagerortdaten = 50,
        Chargen,
    }
}
