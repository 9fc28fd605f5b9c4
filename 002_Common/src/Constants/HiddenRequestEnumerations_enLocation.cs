/*
 * enLocation is numbered by position, while enPreiskennzeichen fixes its four values, 0 to 3,
 * explicitly.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enLocation
  public enum enLocation
  {
    None, Local, Both, Remote
  } 
  #endregion

  #region enPreiskennzeichen
  public enum enPreiskennzeichen
  {
    Standard = 0,
    Aktualisieren = 1,
    BoerseAdd = 2,
    BoerseProzent = 3
  }
  #endregion
  #endregion
}
