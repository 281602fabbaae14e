/*
 * Sends an e-mail by handing it to the desktop mail client, either through a mailto: link opened
 * with Process.Start or through a MAPI popup. SendMailTo is the public entry: it turns a null
 * subject or body into an empty string, picks MAPI when UseHtml is set or attachments exist, and
 * otherwise builds a mailto link, which itself falls back to MAPI when it grows past 2000
 * characters. An exception on either path is reported through the message service and becomes a
 * false result. Equality and hashing use only Name, so every mailer service reporting the same
 * name counts as equal.
 */
using System.Diagnostics;
using System.Linq;
using System;
using System.Collections.Generic;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core
{
    public partial class ClientMailerService : IMailerService
    {
        /// <summary>
        /// Returned by Name, and so the key for Equals and GetHashCode.
        /// </summary>
        public const string NameIdentifier = "ClientMailerService";
        private readonly IMessageService m_messageService;

        public string Name
        {
            get
            {
                return NameIdentifier;
            }
        }

        /// <summary>
        /// HTML-E-Mail als Format verwenden.
        /// </summary>
        /// <remarks>Der Mailversand kann dann nur per <see cref="MAPI"/> erfolgen.</remarks>
        public bool UseHtml
        {
            get; set;
        }

        /// <summary>
        /// Builds a mailto URI with the recipients joined by ';', then a query of cc, bcc, subject
        /// and body, with '&amp;' passed to Add between parameters and '?' before the query.
        /// </summary>
        private static void SendMailViaShell([CanBeNull]IEnumerable<string> eMail, [CanBeNull] IEnumerable<string> emailCC, [CanBeNull] IEnumerable<string> emailBCC, string subject, string body)
        {
            var mailto = "mailto:";
            if (eMail != null)
                mailto = mailto.AddWithSpace(eMail.JoinToString(";"));

            string username = string.Empty;
            if (emailCC != null)
            {
                string emailCCStr = emailCC.JoinToString(";");
                if (!string.IsNullOrEmpty(emailCCStr))
                    username = username.Add("cc=" + emailCCStr, "&");                
            }

            if (emailBCC != null)
            {
                
                string emailBCCStr = emailBCC.JoinToString(";");
                if (!string.IsNullOrEmpty(emailBCCStr))
                    username = username.Add("bcc=" + emailBCCStr, "&");
            }

            // Compares against string.Empty rather than null because SendMailTo has already
            // replaced null, and Uri.EscapeDataString would throw on null.
            if (subject != string.Empty)
                username = username.Add("subject=" + Uri.EscapeDataString(subject), "&");
            if (body != string.Empty)
                username = username.Add("body=" + Uri.EscapeDataString(body), "&");
            mailto = mailto.Add(username, "?");

            // A URI this long goes to MAPI instead, with no attachments, since the shell path
            // never carries any.
            if (mailto.Length > 2000)
            {
                SendMailViaMapi(eMail, emailCC, emailBCC, subject, body, null);
                return;
            }

            Process.Start(mailto);
        }

        private static void SendMailViaMapi([CanBeNull] IEnumerable<string> eMail, [CanBeNull] IEnumerable<string> emailCC, [CanBeNull] IEnumerable<string> emailBCC, string subject, string body, [CanBeNull] AttachmentInfo[] attachments)
        {
            if (attachments != null)
                TransformAttachments(attachments);

            var mapiConnection = new MAPI();
            mapiConnection.AddRecipientsTo(eMail);
            mapiConnection.AddRecipientsCC(emailCC);
            mapiConnection.AddRecipientsBCC(emailBCC);
            mapiConnection.AddAttachments(attachments);
            mapiConnection.SendMailPopup(subject, body);
        }

        public bool SendMailTo(IEnumerable<string> eMail, IEnumerable<string> eMailCC, IEnumerable<string> eMailBCC, string subject, string body, IEnumerable<AttachmentInfo> attachments, bool useHtml)
        {
            try
            {
                if(subject == null)
                    subject = string.Empty;
                if (body == null)
                    body = string.Empty;
                // Materialised once so the count check and the MAPI call see the same items.
                var attachs = attachments == null ? null : attachments.ToArray();

                // Reads the UseHtml property, and an empty attachment array takes the shell path
                // just like null.
                if (UseHtml || (attachs != null && attachs.Length != 0))
                {
                    SendMailViaMapi(eMail, eMailCC, eMailBCC, subject, body, attachs);
                }
                else
                {
                    SendMailViaShell(eMail, eMailCC, eMailBCC, subject, body);
                }

                return true;
            }
            catch (Exception exc)
            {
                // The error is shown here and not rethrown, so callers see only false.
                m_messageService.ShowError(ClientMailerService_SR.SendMailFailedMessage, exc);
                return false;
            }
        }

        public ValidationResult ValidateSettings()
        {
            return ValidationResult.Succeeded();
        }

        /// <summary>
        /// Equal to any IMailerService whose Name matches, whatever its concrete type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is IMailerService))
                return false;
            var other = (IMailerService)obj;
            return Name == other.Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
