namespace Jalbeno.Shared.Contracts.AuthenticationService
{
    /// <summary>
    /// The signed-in user's own password change: the current password proves the user, the new one replaces it.
    /// </summary>
    public class ChangePasswordRequest
    {
        public string CurrentPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
