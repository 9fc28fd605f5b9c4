/*
 * Two members: Debitor is 0 and so the default, and Kreditor is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumBuchungsKz
  {
    Debitor = 0,
    Kreditor = 1
  }
}
