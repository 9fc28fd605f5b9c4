/*
 * Six date rules, 0 to 5, alternating Naechster and Vorheriger across three day kinds.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumAusweichdatum
  {
    NaechsterArbeitstag = 0,
    VorherigerArbeitstag = 1,
    NaechsterTag = 2,
    VorherigerTag = 3,
    NaechsterWerktag = 4,
    VorherigerWerktag = 5
  }
}
