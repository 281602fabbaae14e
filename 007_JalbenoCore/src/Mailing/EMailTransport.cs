/*
 * Localized choice of how mail is sent: over SMTP or through a mail client.
 */
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
	[TypeConverter(typeof(LocalizedEnumConverter))]
    public enum EMailTransport
    {
        Smtp,
        MailClient
    }
}
