/*
 * Sync flags numbered 0 to 6 by position, with None as the default.
 */
namespace Common.Constants
{
  #region Enumerationen
  #region enSyncFlagg
  public enum enSyncFlagg
  {
    None,
    Change,
    Delete,
    Add,
    CleanUp,
    CleanUpAndInsert,
    SubChange
  }
  #endregion
  #endregion
}
