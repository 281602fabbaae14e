/*
 * Plain password request objects with no DataContract attributes; ResetPasswordRequest takes its
 * user name only through the constructor and keeps it read-only, while the other two use settable
 * properties.
 */
namespace Jalbeno.Shared.Contracts.AuthenticationService
{
    public class ResetPasswordRequest
    {
        public ResetPasswordRequest(string userName)
        {
            this.UserName = userName;
        }

        public string UserName { get; }
    }

    public class GeneratePasswordResetCodeAndSendMailRequest
    {
        public string UserName { get; set; }
    }

    public class SetPasswordByTokenResponseRequest
    {
        public string Token { get; set; }
        public string Password { get; set; }
    }
}
