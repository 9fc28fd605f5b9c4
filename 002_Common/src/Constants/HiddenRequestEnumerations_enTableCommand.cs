/*
 * Table commands, import and new-row actions and table sync modes, each numbered by position from
 * 0. enTableCommand continues the enDokModifyDocumentCommand order with seven more members, up to
 * ExtendedSearch = 26. enTableSyncCommand matches enRowSyncCommand.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enTableCommand
  public enum enTableCommand
  {
    None, NewRow, DeleteRow, User1, User2, PageUp, PageDown,
    SearchGT, SearchEQ, SearchLike, Refresh, ReturnChoose, DoEdit, DoCancel,
    DoSave, DoNew, DoOK,
    DoUserDefined, DoInitForeigens, DoDrop, DoChooseSelect,
    DoImport, DoChooseFill, DoEditFill, ShowAll, DeleteKey, ExtendedSearch
  } 
  #endregion

  #region enTableImportAction
  public enum enTableImportAction
  {
    None,
    FullCustom,
    ReturnCostom,
    ChooseCustom
  }
  #endregion

  #region enTableNewAction
  public enum enTableNewAction
  {
    None, FullCustom
  }
  #endregion

  #region enTableSyncCommand
  public enum enTableSyncCommand
  {
    None, Replace, Delete, Merge, Add

  } 
  #endregion
  #endregion
}
