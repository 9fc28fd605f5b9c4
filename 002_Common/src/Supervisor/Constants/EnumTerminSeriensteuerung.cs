/*
 * Two enums numbered by position. The first has nine series kinds, with keine_serie at 0. The
 * second has five members, each name joining three date or time parts with underscores.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumSerientermintyp
  {
    keine_serie,
    Daten,
    Nummerierung,
    Wochentag,
    DatenWochentag,
    NummerierungWochentag,
    Monat,
    DatenMonat,
    NummerierungMonat
  }


  public enum EnumMoeglicheTermine
  {
    Plandatum_AdhocDatum_ADHOCZeit,
    Plandatum_AdhocDatum_PlandatumZeit,
    AdhocDatum_AdhocDatum_PlandatumZeit,
    AdhocDatum_AdhocDatum_ADHOCZeit,
    Plandatum_AdhocDatum_ZeitVorgabe
  }
}
