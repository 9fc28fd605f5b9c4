/*
 * Persistence commands None, Save, Load and Delete, numbered 0 to 3 by position.
 */
using System.Net.Sockets;
using AltSerialize;

namespace Common.Constants
{
  #region Enumerationen

  #region enPersistenceLayerCommand
  public enum enPersistenceLayerCommand
  {
    None,
    Save,
    Load,
    Delete
  }
  #endregion
  #endregion
}
