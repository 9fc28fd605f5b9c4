/*
 * Holds a single command, SetFocusToBaseList, whose value is therefore 0.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enCustomCmd
  public enum enCustomCmd
  {
    SetFocusToBaseList
  };
  #endregion
  #endregion
}
