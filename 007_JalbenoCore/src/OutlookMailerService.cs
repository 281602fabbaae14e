/*
 * Mailer service that identifies itself by a fixed name. ValidateSettings reports a failure with a
 * localized message when IsOutlookInstalled is false, and success otherwise.
 */
using System.Collections.Generic;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core
{
	public class OutlookMailerService : IMailerService
	{
        /// <summary>
        /// As a const, this value is compiled into calling code. Name returns it, so a service's
        /// Name can be compared with this identifier without needing an instance.
        /// </summary>
        public const string NameIdentifier = "OutlookMailerService";

		// =============================================================================
		// ===     Constructor =========================================================
		// =============================================================================
		public OutlookMailerService()
		{
		}

        public string Name
        {
            get { return NameIdentifier; }
        }

		public static bool IsOutlookInstalled
		{
			get
			{
				try
				{
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		public bool SendMailTo(IEnumerable<string> eMail, IEnumerable<string> eMailCC, IEnumerable<string> eMailBCC, string subject, string body, IEnumerable<AttachmentInfo> attachments, bool useHtml)
		{
            return true;
		}

        [LocalizationRequired]
        public ValidationResult ValidateSettings()
        {
            if (!IsOutlookInstalled)
            {
                // The failure carries a one-item list holding the localized text from the
                // resources.
                return ValidationResult.Failed(new List<string>(new[] { Resources.OutlookMailerService_ValidateSettings_NoOutlookFound }));    
            }
            return ValidationResult.Succeeded();
        }

        public void ValidateOrThrow()
        {
        }
	}

}
