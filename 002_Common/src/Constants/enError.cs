/*
 * Error codes numbered by position; ErrOk is 0 and so the default.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enError
  public enum enError
  {
    ErrOk,
    ErrSQLRead,
    ErrSQLWrite,
    ErrSQLLock
  } 
  #endregion
  #endregion
}
