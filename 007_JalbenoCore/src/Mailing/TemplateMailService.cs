/*
 * Looks up mail templates by EMailReason and sends template-based notification mail.
 * GetMailInformationTemplate loads the template list from global settings once and caches it.
 * ConvertMailingListByTemplate turns mailing-list entries into receiver addresses.
 * TrySilentSystemSmtpMail builds and validates a system-notification SMTP service, renders subject
 * and body through the converter, and hands the receivers to TrySendSMTPMail, which turns a send
 * exception into a logged error and a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Logging;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.Mailing;

public partial class TemplateMailService : ITemplateMailService
{
    private readonly ISettingsService m_settingsService;
    private readonly ILog m_log;
    /// <summary>
    /// Filled on the first template lookup and kept for the lifetime of this instance, so later
    /// changes to the global setting are not read again.
    /// </summary>
    private MailInformationTemplateList m_mailInfoTemplateList;
    private readonly IMailerService m_mailerservice;

    public TemplateMailService(ISettingsService settingsService, ILog log, IMailerService mailerservice)
    {
        m_settingsService = settingsService;
        m_log = log;
        m_mailerservice = mailerservice;
    }

    public MailInformationTemplate GetMailInformationTemplate(EMailReason reason)
    {
        // If the setting comes back null, the next call tries to load it again.
        m_mailInfoTemplateList ??= m_settingsService.GetGlobalSetting<MailInformationTemplateList>();
        return GetMailInformationTemplateForReason(m_mailInfoTemplateList, reason);
    }

    [NotNull]
    public static MailInformationTemplate GetMailInformationTemplateForReason(
        [CanBeNull] MailInformationTemplateList mailinfolist,
        EMailReason reason,
        string defaultBody = null, string defaultSubject = null)
    {
        
        // The first matching template wins when reasons are duplicated. A null list, null
        // templates or no match all yield a new template carrying the reason and the given
        // defaults, so the result is never null.
        return mailinfolist?.MailInformationTemplates?.FirstOrDefault(n => n.Reason == reason)
                ?? new MailInformationTemplate
                {
                    Reason = reason,
                    Body = defaultBody,
                    Subject = defaultSubject
                };
    }

    /// <summary>
    /// Returns an empty list for a null or empty mailing list. Entries that produce no address are
    /// skipped, and every receiver is created with type Email.
    /// </summary>
    private List<MailAddressReceiver> ConvertMailingListByTemplate(MailInformationTemplate template, ts_DataMailingList mailingList)
    {
        // Überprüfung, ob die Vorlage nicht null ist.
        Guard.Argument(template, nameof(template));

        // Initialisiert eine neue Liste zur Speicherung von MailAddressReceiver-Objekten.
        List<MailAddressReceiver> mailAddressReceivers = new();

        // Überprüfung, ob die Mailinglist null oder leer ist.
        if (mailingList == null || mailingList.Entries.Count == 0)
        {
            // Rückgabe einer leeren Liste, wenn die Mailinglist null oder leer ist.
            return mailAddressReceivers;
        }

        // Iteration durch die Einträge der Mailinglist.
        foreach (ts_DataMailingListEntry entry in mailingList.Entries)
        {
            // A direct entry value takes precedence over resolving the entry's person through
            // GetMailAdressByTemplate.
            if (!string.IsNullOrEmpty(entry.EntryValue))
            {
                // Hinzufügen eines MailAddressReceiver-Objekts mit dem E-Mail-Wert, falls nicht leer.
                mailAddressReceivers.Add(new MailAddressReceiver(entry.EntryValue, MailingListEntryType.Email));
            }
            else
            {
                // Abrufen der E-Mail-Adresse basierend auf der Vorlage und der Person im Eintrag.
                string mail = GetMailAdressByTemplate(template, entry.Person);

                // Überprüfung, ob die E-Mail-Adresse nicht leer ist.
                if (!string.IsNullOrEmpty(mail))
                {
                    // Hinzufügen eines MailAddressReceiver-Objekts mit der E-Mail-Adresse.
                    mailAddressReceivers.Add(new MailAddressReceiver(mail, MailingListEntryType.Email));
                }
            }
        }

        // Rückgabe der erstellten Liste von MailAddressReceiver-Objekten.
        return mailAddressReceivers;
    }

    /// <summary>
    /// sendMail is assigned on every path. The method returns false on invalid settings, on a null
    /// receiver list, or when sending fails.
    /// </summary>
    private bool TrySilentSystemSmtpMail(IConverter converter, List<MailAddressReceiver> mailingList, MailInformationTemplate template, string target, out OperationResult sendMail)
    {       
        // A new service is built on each call, so the current global and system-notification
        // settings are used.
        SmtpMailerService smtpMailerService = SmtpMailerService.CreateForSystemNotifications(m_settingsService);
        Jalbeno.Framework.Validation.ValidationResult validationResult = smtpMailerService.ValidateSettings();
        if (!validationResult.IsValid)
        {
            // The joined validation messages are written to the debug log and also returned as the
            // failure text.
            m_log.Debug(("Validierung fehlgeschlagen" ).AddWithSpace(validationResult.ValidationErrors.JoinToString(" ")));
            sendMail = OperationResult.Failed(("Validierung fehlgeschlagen").AddWithSpace(validationResult.ValidationErrors.JoinToString(" ")));
            return false;
        }

        // Bestimmung der eigentlichen Mail Texte anhand der Vorlage.
        string body = MailerServiceExtensions.GenerateMailText(converter, template.Body);
        string subject = MailerServiceExtensions.GenerateMailText(converter, template.Subject);
        // Only TrySendSMTPMail writes here, and only when sending fails.
        StringBuilder errorLog = new();

        // A null list fails with "Keine Empfänger", while an empty list is still passed on to
        // sending.
        if (mailingList != null)
        {
            // The send result decides the outcome; on failure the collected error text is reported.
            bool sent = TrySendSMTPMail(mailingList, smtpMailerService, subject, body, target, errorLog);
            sendMail = sent ? OperationResult.Succeeded() : OperationResult.Failed(errorLog.ToString());
            return sent;
        }
        else
        {
            sendMail = OperationResult.Failed("Keine Empfänger");
            return false;
        }
    }

    private bool TrySendSMTPMail(List<MailAddressReceiver> mailingLists, SmtpMailerService smtpMailerService, string subject, string body, string target, StringBuilder errorLog)
    {
        try
        {
            // Any exception thrown while sending is caught below and turned into a false result.
            smtpMailerService.SendMailTo(mailingLists, subject, body, null, false);
            
            // The delegate overload formats the message only when info logging is enabled.
            m_log.Info(m => m(string.Format("Gesendet an: {0}", target)));
            
            return true;            
        }
        catch (Exception exception)
        {
            string text = string.Format("Senden an Verteiler {0} fehlgeschlagen.", target);
            m_log.Error(text, exception);
            // Example: for target "Team" the log receives "Senden an Verteiler Team
            // fehlgeschlagen." followed by a space and the exception message.
            errorLog.Append(text).AppendWithSeparator(exception.Message, " ");
            return false;
        }
    }
}
