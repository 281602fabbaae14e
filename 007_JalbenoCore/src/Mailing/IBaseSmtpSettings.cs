/*
 * Base SMTP settings, holding only the server settings; further settings live elsewhere.
 */
namespace Jalbeno.Core.Mailing
{
        public interface IBaseSmtpSettings
        {
                SmtpServerSettings ServerSettings { get; set; }
        }
}
