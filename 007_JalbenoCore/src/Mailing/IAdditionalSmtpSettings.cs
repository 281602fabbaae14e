/*
 * SMTP settings beyond the server: authentication and sender settings, both replaceable.
 */
namespace Jalbeno.Core.Mailing
{
	public interface IAdditionalSmtpSettings
	{
		SmtpAuthenticationSettings AuthenticationSettings { get; set; }
		SmtpSenderSettings SenderSettings { get; set; }
	}

}
