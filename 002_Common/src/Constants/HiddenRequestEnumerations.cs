/*
 * Three enums numbered by position from 0, so inserting a member shifts every later value;
 * enSessionSyncCommand matches enObjectSyncCommand member for member.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enCmd
  public enum enCmd
  {
    None,
    New,
    Load,
    Edit,
    Update,
    Insert,
    Choose,
    Cancel
  };
  #endregion


  public enum enSessionSyncCommand
  {
    None, // 0
    SyncComplete, // 1
    SyncLocalOnly, // 2
    SyncRemoteOnly, // 3
  }

  public enum enHiddenRequestSource
  {
    Choose = 0, // =0 da Choose eigentlich ein "enCmd" ist bei enAuthState
    None, // 1
    NewDoKument, // 2    
  };
  #endregion
}
