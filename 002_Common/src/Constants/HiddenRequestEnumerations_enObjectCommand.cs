/*
 * Object commands and sync modes, numbered by position from 0. enObjectCommand runs to
 * UpdateStateParamer = 16, and enObjectSyncCommand matches enSessionSyncCommand value for value.
 */
namespace Common.Constants
{
  #region Enumerationen
  #region enObjectCommand
  public enum enObjectCommand
  {
    None, Blank, LoadFromDatabase, NewDokument,
    ReloadFromDatabase, Resync, FromClient,
    ResyncOnly, ParentReturn, Custom, CloseRequest, ChooseRequest, Print,
    UpdateLanguageLayout, CreateCustomChildChoose,
    TimeProcess, UpdateStateParamer,
  } 
  #endregion

  #region enObjectSyncCommand
  public enum enObjectSyncCommand
  {
    None, // 0
    SyncComplete, // 1
    SyncLocalOnly, // 2
    SyncRemoteOnly, // 3
  } 
  #endregion
  #endregion
}
