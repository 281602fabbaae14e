/*
 * XML-serializable sender defaults for SMTP mail. Validate requires only the sender email address,
 * so the reply-to address and sender name may stay empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Mailing;

[XmlRoot]
public class SmtpSenderSettings
{
    //SenderSettings
    public string ReplyToEmailAddress { get; set; }

    public string SenderEmailAddress { get; set; }

    public string SenderName { get; set; }

    [LocalizationRequired]
    public ValidationResult Validate()
    {
        List<string> validationErrors = new List<string>();

        // A null or empty address fails with a localized message.
        if (string.IsNullOrEmpty(SenderEmailAddress))
        {
            validationErrors.Add(Resources.SmtpSenderSettings_Validate_SenderEmailAddressRequired);
        }

        // The list pattern lets further checks add their messages before a single Failed result is
        // returned.
        if (validationErrors.Count > 0)
        {
            return ValidationResult.Failed(validationErrors);
        }

        return ValidationResult.Succeeded();
    }
}
