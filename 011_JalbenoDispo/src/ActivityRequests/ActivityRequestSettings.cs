/*
 * Holds the activity request notification options and is marked as an XML root for settings
 * storage. The notifying service reads its two switches, the mailing list id, and the subject and
 * content templates it evaluates for each activity.
 */
using Jalbeno.DataClasses.AttributeClasses;
using System.Xml.Serialization;

namespace Jalbeno.Dispo.ActivityRequests
{
    [SettingsInfo("ActivityRequestSettings", "ActivityRequestSettings")]
    [XmlRoot]
    public class ActivityRequestSettings
    {
        public bool NotifyManagerOnRequest { get; set; }
        public int MailingListId { get; set; }
        public bool NotifyRequestingUserOnChange { get; set; }

        public string NotifyManagerOnRequestSubject { get; set; }
        public string NotifyManagerOnRequestContent { get; set; }

        public string NotifyRequestingUserOnChangeSubject { get; set; }
        public string NotifyRequestingUserOnChangeContent { get; set; }
    }
}
