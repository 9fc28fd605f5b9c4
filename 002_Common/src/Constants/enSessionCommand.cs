/*
 * Session commands: None is 0 and UpdateLayoutDef is 1.
 */
namespace Common.Constants
{
  #region Enumerationen
  #region enSessionCommand
  public enum enSessionCommand
  {
    None, UpdateLayoutDef
  }
  #endregion
  #endregion
}
