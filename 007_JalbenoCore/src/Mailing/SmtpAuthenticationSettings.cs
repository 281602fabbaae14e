/*
 * XML-serialized SMTP credentials that default to Windows authentication. Validate collects
 * messages into a list and fails if any were added.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Mailing
{
    [XmlRoot]
    public class SmtpAuthenticationSettings
    {
        public SmtpAuthenticationType AuthenticationType { get; set; } =
            SmtpAuthenticationType.WindowsAuthentication;

        public string Username { get; set; }

        public string Password { get; set; }

        [LocalizationRequired]
        public ValidationResult Validate()
        {
            var message = new List<string>();

            // Example: UsernameAndPassword with Username "" fails with one message, while
            // WindowsAuthentication without a username succeeds.
            if (AuthenticationType == SmtpAuthenticationType.UsernameAndPassword && string.IsNullOrEmpty(Username))
                message.Add(Resources.SmtpAuthenticationSettings_Validate_UsernameRequired);
            
            return message.Count > 0
                ? ValidationResult.Failed(message)
                : ValidationResult.Succeeded();
        }
    }
}
