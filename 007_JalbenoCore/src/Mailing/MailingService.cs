/*
 * Supplies mailer services and mail templates from injected settings and messaging services.
 * GetMailerService builds a client mailer or an SMTP mailer by name. The SMTP mailer is seeded
 * from the global BaseSmtpSettings, or a new instance of them, and then configured with the
 * per-call additional settings. Template lookups read the global MailInformationTemplateList and
 * pick the first template for a reason.
 */
using System.Linq;
using System.Net.Mail;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.Mailing
{
    public partial class MailingService : IMailingService
    {
        private readonly IContainerProvider m_containerProvider;

        private readonly ISettingsService m_settingsService;
        private readonly IMessageService m_messageService;
        private readonly IConverterContext m_converterContext;

        /// <summary>
        /// Resolved from the container on every access. Any resolution exception is swallowed and
        /// reported as null, so callers must handle null.
        /// </summary>
        [CanBeNull]
        private IContactService ContactService
        {
            get
            {
                try
                {
                    return m_containerProvider.Resolve<IContactService>();
                }
                catch
                {
                    return null;
                }
            }
        }

        public MailingService(IContainerProvider containerProvider, ISettingsService settingsService, IMessageService messageService, IConverterContext converterContext)
        {
            m_containerProvider = containerProvider;
            m_settingsService = settingsService;
            m_messageService = messageService;
            m_converterContext = converterContext;
        }

        [CanBeNull]
        public IMailerService GetMailerService(string name, IAdditionalSmtpSettings additionalSmtpSettings)
        {
            switch (name)
            {
                // These strings equal the nameof values that MailParameter.MailerService produces,
                // so renaming either mailer class breaks the match and the method returns null.
                case "ClientMailerService":
                    return new ClientMailerService(m_messageService);
                case "SmtpMailerService":
                    var smtpMailerService =
                        new SmtpMailerService(m_settingsService.GetGlobalSettingOrNew<BaseSmtpSettings>());
                    smtpMailerService.Configure(additionalSmtpSettings);
                    return smtpMailerService;
            }

            return null;
        }

        [CanBeNull]
        public MailInformationTemplateList GetMailInformationTemplateList()
        {
            return m_settingsService.GetGlobalSetting<MailInformationTemplateList>();
        }

        [CanBeNull]
        public MailInformationTemplate GetMailInformationTemplates(EMailReason reason)
        {
            var mailInformationTemplateList = GetMailInformationTemplateList();

            // No stored template list means no template, rather than an exception.
            if (mailInformationTemplateList == null)
                return null;

            return mailInformationTemplateList.MailInformationTemplates.FirstOrDefault(n => n.Reason == reason);
        }
    }
}
