/*
 * Message statuses 0 to 3 plus NoRequest = 100; NotDefined is the default.
 */
namespace Common.Supervisor.BaseObject
{
  public enum enWaageMessageStatus
  {
    NotDefined = 0,
    Ok = 1,
    TimedOut = 2,
    Unavailable = 3,
    NoRequest = 100
  }
}
