using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Mailing;

/// <summary>
/// Kapselt die Acionen E-Mail versenden basierend auf den in den Einstellungen
/// hinterlegen Konfigurationen für einen SMTP Server
/// </summary>
public class SmtpMailerService : IMailerService
{
    public const string NameIdentifier = nameof(SmtpMailerService);

    private readonly SmtpServerSettings m_serverSettings;
    private SmtpAuthenticationSettings m_authenticationSettings;
    private SmtpSenderSettings m_senderSettings;

    /// <summary>
    /// Only the server settings are taken here; sign-in and sender settings stay unset until
    /// Configure is called, and sending or validating before that dereferences null settings.
    /// </summary>
    public SmtpMailerService(IBaseSmtpSettings baseSmtpSettings)
    {
        m_serverSettings = baseSmtpSettings.ServerSettings;
    }

    /// <inheritdoc />
    public string Name => NameIdentifier;

    private string m_senderName;

    /// <inheritdoc />
    public string SenderName
    {
        get
        {
            // An empty string counts as unset, so assigning "" falls back to the configured
            // default rather than sending with an empty sender name.
            if (!string.IsNullOrEmpty(m_senderName))
            {
                return m_senderName;
            }
            return DefaultSenderName;
        }
        set => m_senderName = value;
    }

    private string m_senderEmailAddress;

    /// <inheritdoc />
    public string SenderEmailAddress
    {
        get
        {
            // An empty string falls back to the default sender address from the sender settings.
            if (!string.IsNullOrEmpty(m_senderEmailAddress))
            {
                return m_senderEmailAddress;
            }
            return DefaultSenderEmailAddress;
        }
        set => m_senderEmailAddress = value;
    }

    private string m_replyToEmailAddress;

    /// <inheritdoc />
    public string ReplyToEmailAddress
    {
        get
        {
            // An empty override falls back to the configured reply-to address; if that is empty
            // too, no Reply-To is added.
            if (!string.IsNullOrEmpty(m_replyToEmailAddress))
            {
                return m_replyToEmailAddress;
            }
            return DefaultReplyToEmailAddress;
        }
        set => m_replyToEmailAddress = value;
    }

    //stellt die Defaultwerte aus den Einstellungen zur Verfügung falls kein anderer Wert gesetzt wurde.
    public string DefaultSenderName => m_senderSettings.SenderName;

    //stellt die Defaultwerte aus den Einstellungen zur Verfügung falls kein anderer Wert gesetzt wurde.
    public string DefaultSenderEmailAddress => m_senderSettings.SenderEmailAddress;

    //stellt die Defaultwerte aus den Einstellungen zur Verfügung falls kein anderer Wert gesetzt wurde.
    public string DefaultReplyToEmailAddress => m_senderSettings.ReplyToEmailAddress;

    /// <inheritdoc />
    public bool SendMailTo(IEnumerable<string> eMail, IEnumerable<string> eMailCC, IEnumerable<string> eMailBCC, string subject, string body, IEnumerable<AttachmentInfo> attachments,
        bool useHtml)
    {
        // Validation runs before anything is built, so an invalid configuration throws
        // ApplicationException with all messages joined by spaces and no connection is attempted.
        ValidationResult validationResult = ValidateSettings();
        if (!validationResult.IsValid)
        {
            throw new ApplicationException(Resources.SmtpMailerService_SendMailTo_InvalidSmtpSettings.AddWithSpace(validationResult.ValidationErrors.JoinToString(" ")));
        }

        // create smtp client
        using SmtpClient smtpClient = new SmtpClient(m_serverSettings.Server, m_serverSettings.Port)
        {
            DeliveryMethod = SmtpDeliveryMethod.Network,
            EnableSsl = m_serverSettings.RequiresSSL
        };

        // set credentials
        switch (m_authenticationSettings.AuthenticationType)
        {
            case SmtpAuthenticationType.Anonymous:
                smtpClient.UseDefaultCredentials = false;
                break;
            case SmtpAuthenticationType.UsernameAndPassword:
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential(m_authenticationSettings.Username, m_authenticationSettings.Password);
                break;
            case SmtpAuthenticationType.WindowsAuthentication:
                smtpClient.UseDefaultCredentials = true;
                break;
        }

        // create message
        using MailMessage message = new MailMessage
        {
            From = new MailAddress(SenderEmailAddress ?? DefaultSenderEmailAddress, SenderName ?? DefaultSenderName),
            Subject = subject,
            Body = body,
            IsBodyHtml = useHtml
        };

        //Sofern eMail-Empfänger hinterlegt sind werden diese der Mail hinzugefügt.
        if (eMail != null)
        {
            // Each entry is parsed by MailAddressCollection.Add, so a malformed address throws
            // here and the mail is not sent.
            eMail.ForEach(item => message.To.Add(item));
        }

        //Falls für den Absender eine Antwortadresse vorhanden ist, wird diese der Mail hinzugefügt.
        string replyAddress = ReplyToEmailAddress ?? DefaultReplyToEmailAddress;
        if (!string.IsNullOrEmpty(replyAddress))
        {
            message.ReplyToList.Add(replyAddress);
        }

        //Sofern CC-Empfänger hinterlegt sind werden diese der Mail hinzugefügt.
        if (eMailCC != null)
        {
            eMailCC.ForEach(item => message.CC.Add(item));
        }

        //Sofern BCC-Empfänger hinterlegt sind werden diese der Mail hinzugefügt.
        if (eMailBCC != null)
        {
            eMailBCC.ForEach(item => message.Bcc.Add(item));
        }

        //Falls Anhänge vorhanden sind, werden diese der Mail hinzugefügt.
        if (attachments != null)
        {
            // Every attachment is Base64 encoded, regardless of its content type.
            attachments.ForEach(item => message.Attachments.Add(AttachmentHelper.CreateAttachment(item, TransferEncoding.Base64)));
        }

        // Send failures surface as exceptions; the method never returns false, so true only means
        // no exception was thrown.
        smtpClient.Send(message);

        return true;
    }

    /// <summary>
    /// Equality is by Name only, so any two mailer services with the same Name compare equal even
    /// with different settings.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!typeof(IMailerService).IsAssignableFrom(obj.GetType()))
        {
            return false;
        }

        IMailerService other = (IMailerService)obj;
        return Name == other.Name;
    }

    public override int GetHashCode() => Name.GetHashCode();

    /// <summary>
    /// Sind mindestens die SMTP-Server mit der Servernadresse & der Serverport hinterlegt?
    /// Darf immer noch keine Authentifizierungstyp und Benutzerdaten hinterlegt sein, könnten auch anonym versendet werden.
    /// </summary>
    /// <returns></returns>
    public ValidationResult ValidateSettings()
    {
        // Checks stop at the first failing group, so errors from later groups are not reported
        // until earlier ones pass.
        ValidationResult serverValidation = m_serverSettings.Validate();
        if (!serverValidation.IsValid)
        {
            return serverValidation;
        }

        ValidationResult authValidation = m_authenticationSettings.Validate();
        if (!authValidation.IsValid)
        {
            return authValidation;
        }

        ValidationResult senderValidation = m_senderSettings.Validate();
        if (!senderValidation.IsValid)
        {
            return senderValidation;
        }

        return ValidationResult.Succeeded();
    }

    public void ValidateOrThrow()
    {
        ValidationResult result = ValidateSettings();
        if (!result.IsValid)
        {
            throw new DataTypes.Exceptions.ConfigurationException(string.Join(", ", result.ValidationErrors), false);
        }
    }

    /// <summary>
    /// Must be called before sending or validating; it supplies the sign-in and sender settings the
    /// constructor leaves unset.
    /// </summary>
    public void Configure(IAdditionalSmtpSettings additionalSmtpSettings)
    {
        m_authenticationSettings = additionalSmtpSettings.AuthenticationSettings;
        m_senderSettings = additionalSmtpSettings.SenderSettings;
    }

    public static SmtpMailerService CreateForSystemNotifications(Settings.ISettingsService settingsService)
    {
        // Missing settings are replaced by new instances, so the result always exists but may fail
        // validation, for example with no server.
        BaseSmtpSettings globalSettings = settingsService.GetGlobalSettingOrNew<BaseSmtpSettings>();
        SystemNotificationSmtpSettings systemNotificationSmtpSettings = settingsService.GetGlobalSettingOrNew<SystemNotificationSmtpSettings>();
        SmtpMailerService smtpMailerService = new SmtpMailerService(globalSettings);
        smtpMailerService.Configure(systemNotificationSmtpSettings);
        return smtpMailerService;
    }
}
