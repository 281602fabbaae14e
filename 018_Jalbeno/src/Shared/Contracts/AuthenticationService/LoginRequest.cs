namespace Jalbeno.Shared.Contracts.AuthenticationService
{
    /// <summary>
    /// Credentials from the web client's login form; carries a password in plain form, so instances should not be logged.
    /// </summary>
    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
