/*
 * Return commands None, Load, Import and Fill, numbered 0 to 3.
 */
namespace Common.Constants
{
  #region Enumerationen

  public enum enReturnCommand
  {
    None, Load, Import, Fill
  }
  #endregion
}
