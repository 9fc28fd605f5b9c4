/*
 * NotDefined is -1, so an unset field defaults to Anfrage (0) rather than NotDefined.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumVertragTyp
  {
    NotDefined = -1,
    Anfrage = 0,
    Angebot = 1,
    Vertrag = 2
  }
}
