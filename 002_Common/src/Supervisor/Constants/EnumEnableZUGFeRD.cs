/*
 * A three-way setting: wieMandant is 0 and the default, ja is 1 and nein is 2.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumEnableZUGFeRD
  {
    wieMandant = 0,
    ja = 1,
    nein = 2
  }
}
