/*
 * Process flags numbered 0 to 3 by position, with None as the default.
 */
namespace Common.Constants
{
  #region Enumerationen
  #region enProcessFlagg
  public enum enProcessFlagg
  {
    None,
    Process,
    SubProcess,
    ManualProcess
  }
  #endregion
  #endregion
}
