/*
 * Form states numbered 0 to 6 by position, with None as the default.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enFrmState
  public enum enFrmState
  {
    None,
    New,
    View,
    Edit,
    Choose,
    Disabled,
    NoData
  }
  #endregion
  #endregion
}
