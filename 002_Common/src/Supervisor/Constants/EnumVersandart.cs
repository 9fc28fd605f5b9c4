/*
 * Six members, 0 to 5; Mail is 0 and therefore the default.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumVersandart
  {
    Mail = 0,
    Post = 1,
    DavidPortal = 2,
    E_Post = 3,
    XRechnung = 4,
    EDIFACT = 5
  }
}
