/*
 * Undefined is 0 and the default; the only other member is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumWasteOperatorSettingsSystem
  {
    Undefined = 0,
    Diwass = 1
  }
}
