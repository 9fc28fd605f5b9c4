/*
 * Two members: Gelb is 0 and thus the default, and Gruen is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumNotifizierungsTyp
  {
    Gelb = 0,
    Gruen = 1
  }
}
