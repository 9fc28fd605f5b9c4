/*
 * Two image kinds: AusweisVorne is 0 and Ausweishinten is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumAusweisBildtyp
  {
    AusweisVorne = 0,
    Ausweishinten = 1
  }
}
