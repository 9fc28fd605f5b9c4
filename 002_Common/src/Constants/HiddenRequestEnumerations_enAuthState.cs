/*
 * Authentication steps and login outcomes, numbered by position from 0, with None as the default
 * of each.
 */
namespace Common.Constants
{
  #region Enumerationen
  #region enAuthState
  public enum enAuthState
  {
    None,
    Login,
    LoginKickUser,
    SelectMandant,
    JoinSession,
    GetMandants,
    GetVersion,
    Logout,
  }

  public enum enLoginResult
  {
    None, Success, Deny, KickUser
  }
  #endregion
  #endregion
}
