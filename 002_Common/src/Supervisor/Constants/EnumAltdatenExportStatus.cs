/*
 * Export states 0 to 4, running from NotStarted to Completed or Faulted.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumAltdatenExportStatus
  {
    NotStarted = 0,
    Planned = 1,
    Working = 2,
    Completed = 3,
    Faulted = 4
  }
}
