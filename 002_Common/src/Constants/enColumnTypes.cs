/*
 * Column type tags numbered 0 to 10 by position; Int32, String and Guid here are enum members, not
 * System types.
 */
using System;

namespace Common.Constants
{
  #region Enumerationen

  #region enColumnTypes
  public enum enColumnTypes
  {
    None,
    Int32,
    Int16,
    String,
    DataTime,
    Boolean,
    Double,
    Int64,
    DbNull,
    Binary,
    Guid
  } 
  #endregion
  #endregion
}
