/*
 * Search comparisons numbered by position; EQ is 0 and so the default.
 */
namespace Common.Constants
{
  #region Enumerationen

  #region enSearch
  public enum enSearch
  {
    EQ,
    GT,
    EQGT,
    LIKE
  }
  #endregion
  #endregion
}
