/*
 * Two options: Wie_Staat is 0 and the default, and Aus_Adresse is 1.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumLanguageHerkunft
  {
    Wie_Staat = 0,
    Aus_Adresse = 1
  }
}
