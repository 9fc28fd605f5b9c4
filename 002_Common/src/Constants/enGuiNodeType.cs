/*
 * GUI node kinds numbered 0 to 4 by position, with None as the default.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enGuiNodeType
  public enum enGuiNodeType
  {
    None,
    Control,
    Property,
    PropertyList,
    CopyPoint
  }
  #endregion
  #endregion
}
