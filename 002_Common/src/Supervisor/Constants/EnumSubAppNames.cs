/*
 * Two members: NotDefined is 0 and the default, and Yard is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumSubAppNames
  {
    NotDefined = 0,
    Yard = 1
  }
}
