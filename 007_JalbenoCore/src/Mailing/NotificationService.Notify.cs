/*
 * Both public methods build their receiver list with GetMailAddresses and pass it to Send. Send
 * treats an empty list as success and turns a mailer exception into a failed OperationResult that
 * carries the caller's resource message. Next-validator mails may run subject and body through the
 * converter, while creator mails use the settings' texts unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Workflow mails: the members of the group that validates next, and the creator of the object. Switched off
    /// in the settings, or without anybody to write to, nothing is sent and the call succeeds.
    /// </summary>
    public partial class NotificationService
    {
        public OperationResult NotifyNextValidator(IConverter converter, IMailerService mailerService, IValidationSettings settings, IValidationStatus status)
        {
            // A null status counts the same as a status without a group, so the call succeeds
            // without sending.
            if (!settings.NotifyNextDepartment || status?.Group == null)
            {
                return OperationResult.Succeeded();
            }

            // Every member of the group is a candidate, but members without a person or without an
            // e-mail address add nothing to the list.
            var receivers = GetMailAddresses(status.Group.UserGroupMembers);
            // Without a converter the stored subject and body are sent unevaluated.
            var subject = converter == null ? settings.NotifyNextDepartmentSubject : converter.EvaluateString(settings.NotifyNextDepartmentSubject);
            var body = converter == null ? settings.NotifyNextDepartmentBody : converter.EvaluateString(settings.NotifyNextDepartmentBody);
            return Send(mailerService, receivers, subject, body, Resources.NotificationService_NotifyNextValidator_SendMailFailed);
        }

        public OperationResult NotifyCreator(ts_DataUser creator, IMailerService mailerService, IValidationSettings settings)
        {
            if (!settings.NotifyCreator || creator == null)
            {
                return OperationResult.Succeeded();
            }

            // Wrapping the creator in a one-element array lets the same address lookup serve. A
            // creator without an address gives an empty list, so Send succeeds without mailing.
            return Send(mailerService, GetMailAddresses(new[] { creator }), settings.NotifyCreatorSubject, settings.NotifyCreatorBody,
                Resources.NotificationService_NotifyCreator_SendMailFailed);
        }

        /// <summary>The e-mail addresses of the users' contacts, each once.</summary>
        private static List<string> GetMailAddresses(IEnumerable<ts_DataUser> users)
        {
            // A user without a person object yields null, which the next filter drops together
            // with empty addresses. Distinct ignores case, so "A@x" and "a@x" count once, and the
            // first one seen is kept.
            return users.Select(u => u.PersObject?.GetContactData(ts_DataCommunicationType.KomTyp.EMail, null))
                .Where(a => !string.IsNullOrEmpty(a))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static OperationResult Send(IMailerService mailerService, List<string> receivers, string subject, string body, string failedMessage)
        {
            // Returning here means the mailer is never touched when there is no receiver.
            if (receivers.Count == 0)
            {
                return OperationResult.Succeeded();
            }

            try
            {
                // One call addresses all receivers together rather than mailing each one
                // separately.
                mailerService.SendMailTo(receivers, null, null, subject, body, null, false);
                return OperationResult.Succeeded();
            }
            catch (Exception e)
            {
                // Any exception from the mailer becomes a failure that carries the exception
                // instead of propagating.
                return OperationResult.Failed(failedMessage, e);
            }
        }
    }
}
