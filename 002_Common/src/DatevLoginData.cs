/*
 * Carries the outcome of a login: a success flag, three token strings, any exception, a client
 * number, user data and a log text. The constructors either take every value, assume success with
 * ClientID 0, copy a LoginResult, or record a failure with empty tokens.
 */
using Datev.Cloud.Authentication;
using DavidHelperUtil;

namespace Common
{
    public class DatevLoginData
    {
        public bool Success;
        public string AccessToken;
        public string RefreshToken;
        public string IdentityToken;
        /// <summary>
        /// Log starts as an empty string rather than null; no constructor sets UserData.
        /// </summary>
        public string Log = string.Empty;
        public System.Exception Ex;

        public int ClientID;

        public DatevUserData UserData;

        public DatevLoginData(bool Success, string AccessToken, string RefreshToken, string IdentityToken, System.Exception Ex, int ClientID)
        {
            this.Success = Success;
            this.AccessToken = AccessToken;
            this.RefreshToken = RefreshToken;
            this.IdentityToken = IdentityToken;
            this.Ex = Ex;
            this.ClientID = ClientID;
        }

        public DatevLoginData(string AccessToken, string RefreshToken, string IdentityToken)
            : this(true, AccessToken, RefreshToken, IdentityToken, null, 0)
        {
        }

        public DatevLoginData(LoginResult LogResult, int ClientID = 0)
        {
            Success = LogResult.Success;
            AccessToken = LogResult.AccessToken;
            RefreshToken = LogResult.RefreshToken;
            IdentityToken = LogResult.IdentityToken;
            // The result's own exception wins; if only an Error text exists, it is wrapped in a
            // new Exception, and otherwise Ex is null.
            Ex = LogResult.Exception ?? (LogResult.Error != null ? new System.Exception(LogResult.Error) : null);
            this.ClientID = ClientID;
        }

        public DatevLoginData(System.Exception Ex)
            : this(false, string.Empty, string.Empty, string.Empty, Ex, 0)
        {
        }

    }
}
