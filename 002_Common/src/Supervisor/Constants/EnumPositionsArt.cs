/*
 * Position kinds 1 to 6 with explicit values, with NotDefined = 0 as the default.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumPositionsArt
  {
    NotDefined = 0,
    Zuschlag = 1,
    Mindermenge = 2,
    Maut = 3,
    Leistungsnachweis = 4,
    Analysezuschlag = 5,
    Mindestpreispauschale = 6
  }
}
