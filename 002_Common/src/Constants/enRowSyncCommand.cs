/*
 * Row sync modes 0 to 4, matching enTableSyncCommand member for member.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enRowSyncCommand
  public enum enRowSyncCommand
  {
    None, Replace, Delete, Merge, Add
  }
  #endregion
  #endregion
}
