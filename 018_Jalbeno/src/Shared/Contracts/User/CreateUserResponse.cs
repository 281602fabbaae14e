/*
 * Result of creating a user: the new user's id and whether the mail was sent successfully.
 */
namespace Jalbeno.Shared.Contracts.User
{
    public class CreateUserResponse(int userId, bool mailSendSuccessfully)
    {
        public int UserId { get; set; } = userId;
        public bool MailSendSuccessfully { get; set; } = mailSendSuccessfully;
    }
}
