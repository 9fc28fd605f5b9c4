/*
 * Thirteen actions numbered 0 to 12 by declaration order, with None first.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enAction
  public enum enAction
  {
    None,
    New,
    Edit,
    Delete,
    Save,
    Cancel,
    Choose,
    Menu,
    RetUpdate,
    Notiz,
    Historie,
    Dok,
    Print
  }
  #endregion
  #endregion
}
