/*
 * Ten work modes numbered 0 to 9 by position; None is the default value.
 */
namespace Common.Constants
{
  #region Enumerationen

  public enum enObjectWorkMode
  {
    None,
    ParentWithChilds,
    ParentOnly,
    ChooseOnly,
    ChooseWithChilds,
    HiddenRequsetObject,
    PrintFrame,
    MemoryFrame,
    FromServerSession,
    Test
  }
  #endregion
}
