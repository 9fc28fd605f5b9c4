/*
 * Column display states numbered 0 to 6 by position, with None as the default.
 */
namespace Common.Constants
{
  #region Enumerationen


  #region enColumnGUIState
  public enum enColumnGUIState
  {
    None,
    ReadOnly,
    SearchOnly,
    NoSearch,
    InVisible,
    NoSearchNoReadOnly,
    Visible
  } 
  #endregion
  #endregion
}
