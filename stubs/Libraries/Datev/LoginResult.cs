// Stand-in for Datev.Cloud.Authentication.LoginResult, the result type of an outside sign-in
// service that is not served here. A plain data holder with only the members this project reads;
// no sign-in is made: whoever builds one sets its values.
using System;

namespace Datev.Cloud.Authentication
{
    public class LoginResult
    {
        public bool Success { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string IdentityToken { get; set; }
        public Exception Exception { get; set; }
        public string Error { get; set; }
    }
}
