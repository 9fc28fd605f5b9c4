/*
 * Document command, request and state enums, all numbered by declaration order from 0. Each begins
 * with None, or NoSource for enDokRequestSource, which is therefore its default value.
 */
namespace Common.Constants
{
  #region Enumerationen

  public enum enDokInterchangeCommand
  {
    None, DokumentSelect, DokumentFill, DokumentImport
  };

  #region enDokModifyDocumentCommand
  /// <summary>
  /// These twenty members appear in the same order as the first twenty of enTableCommand, so the
  /// two enums share values member for member up to DoDrop (19).
  /// </summary>
  public enum enDokModifyDocumentCommand
  {
    None, NewRow, DeleteRow, User1, User2, PageUp, PageDown,
    SearchGT, SearchEQ, SearchLike, Refresh, ReturnChoose, DoEdit, DoCancel,
    DoSave, DoNew, DoOK,
    DoUserDefined, DoInitForeigens, DoDrop
  } 
  #endregion

  #region enDokModulArt
  public enum enDokModulArt
  {
    None, RootModul, ChildModul
  }
  #endregion

  #region enDokRequestCommand
  /// <summary>
  /// The nine members match the first nine of enObjectCommand in order, so their values coincide up
  /// to ParentReturn (8).
  /// </summary>
  public enum enDokRequestCommand
  {
    None, Blank, LoadFromDatabase, NewDokument,
    ReloadFromDatabase, Resync, FromClient,
    ResyncOnly, ParentReturn
  }
  #endregion

  #region enDokRequestKind
  public enum enDokRequestKind
  {
    None, GetFirstInstance, GetNextInstance, Free, FreeAndReturn, ParentReturn
  };
  #endregion

  #region enDokRequestSource
  public enum enDokRequestSource
  {
    NoSource, FromPrimary, FromColumns
  };
  #endregion

  #region enDokRequestWindowMode
  public enum enDokRequestWindowMode
  {
    None, StandardMask, SelectChoose, FillChoose
  }
  #endregion

  #region enDokStateModifyCommand
  public enum enDokStateModifyCommand
  {
    None, Clear, Look, Unlook
  } 
  #endregion

  #region enDokStoreCommand
  public enum enDokStoreCommand
  {
    None, SaveIntoDatabase
  }
  #endregion

  #endregion
}
