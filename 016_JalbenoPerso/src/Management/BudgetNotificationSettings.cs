/*
 * Holds two settings, whether sending email is enabled and who receives it, which serialize under
 * the XML root element BudgetNotificationSettings.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Perso.Management
{
    [XmlRoot("BudgetNotificationSettings")]
    [SettingsInfo("Export", "BudgetNotificationSettings")]
    public class BudgetNotificationSettings
    {
        public bool SendEmailEnabled { get; set; }

        public string EmailReceiver { get; set; }
    }
}
