using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Sending: one mail to all receivers (by their delivery type as To, CC or BCC), or one mail per receiver when
    /// asked for or when texts are filled per receiver by a converter.
    /// </summary>
    public partial class MailingService
    {
        private static readonly Regex s_imageSource = new Regex(@"(<img\b[^>]*?\bsrc\s*=\s*)([""'])(?<src>.*?)\2", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public void SendMails(MailInformation mailInformation)
        {
            SendMails(mailInformation, null);
        }

        public void SendMails(MailInformation mailInformation, Func<IMailingReceiver, MailInformation, IConverter> converterFunc)
        {
            if (mailInformation?.MailParameter == null)
            {
                throw new ArgumentNullException(nameof(mailInformation));
            }

            var parameter = mailInformation.MailParameter;
            var mailerService = GetMailerService(parameter.MailerService, GetAdditionalSmtpSettings(parameter))
                                ?? throw new InvalidOperationException($"No mailer service {parameter.MailerService}.");
            mailerService.ValidateOrThrow();
            if (mailerService is ClientMailerService clientMailerService)
            {
                clientMailerService.UseHtml = parameter.UseHtml;
            }

            var receivers = mailInformation.MailReceivers.Where(r => !string.IsNullOrEmpty(r.EMailAddress)).ToList();
            var body = parameter.UseHtml ? parameter.Body : parameter.BodyText;
            var attachments = parameter.Attachments?.ToList() ?? new List<AttachmentInfo>();
            if (parameter.UseHtml && !string.IsNullOrEmpty(body))
            {
                attachments.AddRange(ReplaceImagesInHtmlMailText(ref body));
            }

            var perReceiver = parameter.OneMailPerReceiver || converterFunc != null || receivers.Any(r => r is ConverterMailingReceiver);
            if (!perReceiver)
            {
                mailerService.SendMailTo(
                    Addresses(receivers, MailingDeliveryType.EMailTo),
                    Addresses(receivers, MailingDeliveryType.EMailCC),
                    Addresses(receivers, MailingDeliveryType.EMailBCC),
                    parameter.Subject, body, attachments, parameter.UseHtml);
                AddNotes(mailInformation, receivers, parameter.Subject, body);
                return;
            }

            foreach (var receiver in receivers)
            {
                var converter = converterFunc?.Invoke(receiver, mailInformation) ?? (receiver as ConverterMailingReceiver)?.Converter;
                if (converter != null && converter.CurrentData == null)
                {
                    converter.MoveNext();
                }

                var subject = converter == null ? parameter.Subject : converter.EvaluateString(parameter.Subject);
                var receiverBody = converter == null ? body : converter.EvaluateString(body);
                mailerService.SendMailTo(new[] { receiver.EMailAddress }, null, null, subject, receiverBody, attachments, parameter.UseHtml);
                AddNotes(mailInformation, new[] { receiver }, subject, receiverBody);
            }
        }

        /// <summary>
        /// Images of the html that are embedded (data: URIs) or local files are sent as inline attachments: their
        /// src becomes "cid:" and the content id of the attachment. Web and cid references stay as they are.
        /// </summary>
        public List<AttachmentInfo> ReplaceImagesInHtmlMailText(ref string html)
        {
            var attachments = new List<AttachmentInfo>();
            if (string.IsNullOrEmpty(html))
            {
                return attachments;
            }

            html = s_imageSource.Replace(html, match =>
            {
                var fileName = GetImageFile(match.Groups["src"].Value);
                if (fileName == null)
                {
                    return match.Value;
                }

                var contentId = Guid.NewGuid().ToString("N");
                attachments.Add(new AttachmentInfo { FullFileName = fileName, DisplayName = Path.GetFileName(fileName), ContentId = contentId });
                return match.Groups[1].Value + match.Groups[2].Value + "cid:" + contentId + match.Groups[2].Value;
            });
            return attachments;
        }

        /// <summary>The file of an image source: a data: URI written to a temporary file, or an existing local file; otherwise null.</summary>
        private static string GetImageFile(string source)
        {
            var data = Regex.Match(source, @"^data:image/(?<type>[a-z0-9.+-]+);base64,(?<data>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (data.Success)
            {
                var extension = data.Groups["type"].Value.ToLowerInvariant() == "svg+xml" ? "svg" : data.Groups["type"].Value.ToLowerInvariant();
                var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + extension);
                File.WriteAllBytes(fileName, Convert.FromBase64String(data.Groups["data"].Value.Trim()));
                return fileName;
            }

            if (Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.IsFile && File.Exists(uri.LocalPath))
            {
                return uri.LocalPath;
            }

            return null;
        }

        private static List<string> Addresses(IEnumerable<IMailingReceiver> receivers, MailingDeliveryType deliveryType)
        {
            return receivers.Where(r => r.DeliveryType == deliveryType).Select(r => r.EMailAddress).ToList();
        }

        /// <summary>
        /// The sign-in and sender of an SMTP mail: those given with the mail, else the system account's, else the
        /// user's profile chosen by id (the system account's when the profile is not found).
        /// </summary>
        private IAdditionalSmtpSettings GetAdditionalSmtpSettings(MailParameter parameter)
        {
            if (parameter.AdditionalSmtpSettings != null)
            {
                return parameter.AdditionalSmtpSettings;
            }

            if (!parameter.UseSystemAccount && !string.IsNullOrEmpty(parameter.SmtpSettingsProfileId))
            {
                var profile = m_settingsService.GetUserSettingOrNew<UserSmtpSettings>().SmtpSettingsProfiles
                    .FirstOrDefault(p => p.Id == parameter.SmtpSettingsProfileId);
                if (profile != null)
                {
                    return profile;
                }
            }

            return m_settingsService.GetGlobalSettingOrNew<SystemNotificationSmtpSettings>();
        }

        /// <summary>With AddNote, the mail is noted at each receiving contact.</summary>
        private void AddNotes(MailInformation mailInformation, IEnumerable<IMailingReceiver> receivers, string subject, string body)
        {
            if (!mailInformation.AddNote)
            {
                return;
            }

            foreach (var person in receivers.Select(r => r.Receiver).Where(p => p != null).Distinct())
            {
                ContactService?.AddContactNote(person, ts_dataMemoType.EMail, subject, body);
            }
        }
    }
}
