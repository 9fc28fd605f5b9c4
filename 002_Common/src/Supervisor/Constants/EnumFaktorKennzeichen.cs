/*
 * NotDefined is -1, so a default-initialised field holds System (0) rather than NotDefined.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumFaktorKennzeichen
  {
    NotDefined = -1,
    System = 0,
    Handeingabe = 1
  }
}
