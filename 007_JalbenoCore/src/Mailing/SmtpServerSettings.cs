/*
 * XML-serializable SMTP host, port and SSL flag. Validate collects every error instead of stopping
 * at the first one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Mailing;

[XmlRoot]
public class SmtpServerSettings
{
    public string Server { get; set; }

    /// <summary>
    /// A new instance, or XML that omits Port, keeps 25. Validate rejects zero and negative values.
    /// </summary>
    public int Port { get; set; } = 25;

    public bool RequiresSSL { get; set; }

    [LocalizationRequired]
    public ValidationResult Validate()
    {
        List<string> validationErrors = new List<string>();

        if (string.IsNullOrEmpty(Server))
        {
            validationErrors.Add(Resources.SmtpServerSettings_Validate_ServerRequired);
        }

        if (Port <= 0)
        {
            validationErrors.Add(Resources.SmtpServerSettings_Validate_PortRequired);
        }

        // Example: an empty Server with Port 0 yields a single failed result carrying both
        // messages.
        if (validationErrors.Count > 0)
        {
            return ValidationResult.Failed(validationErrors);
        }

        return ValidationResult.Succeeded();
    }
}
