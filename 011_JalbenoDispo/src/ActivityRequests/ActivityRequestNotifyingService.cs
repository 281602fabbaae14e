/*
 * Sends e-mail notifications about activity requests: one goes to a configured mailing list, the
 * other to the user who created the activity. Both methods read ActivityRequestSettings and return
 * success without sending when the settings are missing or the relevant switch is off. They then
 * check the system-notification SMTP settings, collect receivers that have non-empty addresses,
 * and fill the subject and body templates through an ActivityConverter. Finally they pass one
 * MailInformation to the mailing service. Every failure is returned as a failed OperationResult,
 * including exceptions thrown while sending.
 */
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.ActivityRequests
{
    [UsedImplicitly]
    public class ActivityRequestNotifyingService : IActivityRequestNotifyingService
    {

        readonly ISettingsService m_settingsService;
        readonly IMailingService m_mailingService;

        public ActivityRequestNotifyingService(ISettingsService settingsService, IMailingService mailingService)
        {
            m_settingsService = settingsService;
            m_mailingService = mailingService;
        }

        [NotNull]
        public OperationResult NotifyPlaningManager(ts_DataActivity activity)
        {
            var activityRequestSettings = m_settingsService.GetGlobalSetting<ActivityRequestSettings>();

            // A missing settings object counts the same as a disabled switch: nothing is sent and
            // the call reports success.
            if (activityRequestSettings == null || !activityRequestSettings.NotifyManagerOnRequest)
            {
                return OperationResult.Succeeded();
            }

            var result = SmtpMailerService.CreateForSystemNotifications(m_settingsService).ValidateSettings();

            if (!result.IsValid)
            {
                // The validation errors are joined with spaces and appended to the warning, so the
                // caller can see why the SMTP settings fail.
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NoSMTPAccountWarning.AddWithSpace(result.ValidationErrors.JoinToString(" ")));
            }

            // The list is looked up in the data cache by MailingListId. SMTP is checked before
            // this lookup, so a broken mail setup is reported ahead of a missing list.
            var mailingList = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMailingList_C, ts_DataMailingList>(activityRequestSettings.MailingListId);

            if (mailingList == null)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_MailingListNotFound_Warning);
            }

            if (mailingList.Entries.Count == 0)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_MailingListNoEntries_Warning);
            }

            var converter = new ActivityConverter(activity);

            // The converter is advanced once, and both templates are evaluated after that single
            // step.
            converter.MoveNext();

            var content = converter.EvaluateString(activityRequestSettings.NotifyManagerOnRequestContent);
            var subject = converter.EvaluateString(activityRequestSettings.NotifyManagerOnRequestSubject);

            var receivers = mailingList.Entries.Select(e =>
                {
                    // An entry with its own address text is mailed at that address directly;
                    // otherwise the entry's person supplies the receiver. For example, one entry
                    // with an address plus one whose person has no e-mail gives one receiver after
                    // the filter.
                    if (!string.IsNullOrEmpty(e.EntryValue))
                    {
                        IMailingReceiver receiver = new MailingReceiver
                            {
                                DeliveryType = MailingDeliveryType.EMailTo,
                                EMailAddress = e.EntryValue
                            };
                        return receiver;
                    }

                    return e.Person.GetMailingReceiver(MailingDeliveryType.EMailTo);
                }).Where(r => !string.IsNullOrEmpty(r.EMailAddress)).ToList();

            if (receivers.Count <= 0)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NoEMailAddress_Warning);
            }

            // The same evaluated content goes into both Body and BodyText. The attached
            // system-notification SMTP settings fall back to new settings when none are stored.
            var mail = new MailInformation( new MailParameter
            {
                Body = content,
                BodyText = content,
                Subject = subject,
                MailerService = "SmtpMailerService",
                AdditionalSmtpSettings = m_settingsService.GetGlobalSettingOrNew<SystemNotificationSmtpSettings>()
            }, receivers);

            try
            {
                // Any exception from sending becomes a failed result that carries the exception,
                // so callers must check the result instead of relying on a throw.
                m_mailingService.SendMails(mail);
            }
            catch (System.Exception ex)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NotifyPlaningManager_SendMailFailed,ex);
            }

            return OperationResult.Succeeded();
        }

        [NotNull]
        public OperationResult NotifyRequester(ts_DataActivity activity)
        {
            var activityRequestSettings = m_settingsService.GetGlobalSetting<ActivityRequestSettings>();

            if (activityRequestSettings == null || !activityRequestSettings.NotifyRequestingUserOnChange)
            {
                return OperationResult.Succeeded();
            }

            var smtpMailerService = SmtpMailerService.CreateForSystemNotifications(m_settingsService);
            
            var result = smtpMailerService.ValidateSettings();

            if (!result.IsValid)
            {
                // Unlike NotifyPlaningManager, this failure message leaves out the validation
                // errors.
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NoSMTPAccountWarning);
            }

            // The requester is the contact linked to the creating user; without that contact there
            // is no address to send to.
            if (activity.UserCreate.PersObject == null)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NoContactForRequester_Warning);
            }

            // This yields at most one receiver. It is dropped when the contact has no e-mail
            // address, which leads to the failure below.
            var receivers = new IMailingReceiver[] { activity.UserCreate.PersObject.GetMailingReceiver(MailingDeliveryType.EMailTo) }.Where(r => !string.IsNullOrEmpty(r.EMailAddress)).ToList();
            

            if (receivers.Count <= 0)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NotifyRequester_NoEmail_Warning);
            }

            var converter = new ActivityConverter(activity);

            converter.MoveNext();

            var content = converter.EvaluateString(activityRequestSettings.NotifyRequestingUserOnChangeContent);

            var subject = converter.EvaluateString(activityRequestSettings.NotifyRequestingUserOnChangeSubject);


            var mail = new MailInformation( new MailParameter
            {
                Body = content,
                BodyText = content,
                Subject = subject,
                MailerService = "SmtpMailerService",
                AdditionalSmtpSettings = m_settingsService.GetGlobalSettingOrNew<SystemNotificationSmtpSettings>()
            }, receivers);

            try
            {
                m_mailingService.SendMails(mail);
            }
            catch (System.Exception ex)
            {
                return OperationResult.Failed(Resources.ActivityRequestNotifyingService_NotifyRequester_SendMailFailed, ex);
            }

            return OperationResult.Succeeded();
        }
    }
}
