namespace Jalbeno.Shared.Contracts.AuthenticationService
{
    /// <summary>
    /// Sets the password of any user under administrative rights; no current password is needed.
    /// </summary>
    public class ChangePasswordAdminRequest
    {
        public int UserId { get; set; }
        public string NewPassword { get; set; }
    }
}
