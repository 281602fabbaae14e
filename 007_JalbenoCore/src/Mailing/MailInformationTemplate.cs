using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Templates are looked up by Reason, and only the first template for a reason is used.
    /// </summary>
    [XmlRoot]
    public class MailInformationTemplate
    {
        public MailInformationTemplate()
        {
        }

        /// <summary>
        ///     In der Settingsliste muss es diese Kategorien geben
        /// </summary>
        public string DisplayString
            => Reason.GetLocalizedDescription().AddWithBrackets(Reason.ConvertToString());


        [TypeConverter(typeof(LocalizedEnumConverter))]
        public EMailReason Reason { get; set; }

        /// <summary>
        /// The validation attribute limits the subject to 76 characters.
        /// </summary>
        [MaxLength(76)]
        public string Subject { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Defaults to the mail client, so a template with no stored Transport is sent through the
        /// client.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public EMailTransport Transport { get; set; } = EMailTransport.MailClient;

        /// <summary>
        /// Liegt der Parameter im nicht von der Einstellung überschreibbaren Bereich ist er true
        /// z.b Subject
        /// </summary>
        public bool MailParameterEditable { get; set; } = true;
        
        public bool SilentSent { get; set; }
        public bool UseSystemAccount { get; set; }

        /// <summary>
        /// Chooses the business or private address order, as resolved in
        /// MailingReceiver.GetMailAddress.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public EMailAccountType EMailAccountType { get; set; }

        /// <summary>
        /// Gibt an ob die Email Html-Format hat
        /// </summary>
        public bool HtmlMail { get; set; }

        /// <summary>
        /// Gibt an ob Massenmails erlaubt sind
        /// </summary>
        public bool SingleMailPerTargetMode { get; set; }
        public int? DefaultMailingListID { get; set; }
    }
}
