/*
 * Global settings list of mail templates. MailingService returns the first entry whose Reason
 * matches, so later entries for the same reason are never picked.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Mailing
{
    [SettingsInfo("Settings", "MailinformationTemplates")]
    [XmlRoot]
    public class MailInformationTemplateList
    {
        public MailInformationTemplateList()
        {
            // Starts empty so lookups can enumerate it without a null check.
            MailInformationTemplates = new List<MailInformationTemplate>();
        }

        [XmlArray]
        public List<MailInformationTemplate> MailInformationTemplates { get; set; }
    }
}
