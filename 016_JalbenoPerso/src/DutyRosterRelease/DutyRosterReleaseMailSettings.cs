/*
 * Holds the subject and body of duty roster release mails as an XML settings object. Both values
 * fall back to resource defaults while they are unset.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DutyRosterRelease
{
    [XmlRoot]
    [SettingsInfo("DutyRoster", "DutyRosterReleaseMailSettings")]
    public class DutyRosterReleaseMailSettings
    {
        private string m_subject;
        private string m_body;

        /// <summary>
        /// Both defaults are read from the resources when each instance is constructed.
        /// </summary>
        private readonly string defaultSubject = Resources.DutyRosterReleaseMailSettings_defaultSubject;

        private readonly string defaultBody = Resources.DutyRosterReleaseMailSettings_defaultBody;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        public DutyRosterReleaseMailSettings(string subject, string body)
        {
            // Goes through the setters, so passing null here still yields the resource default on
            // read.
            Subject = subject;
            Body = body;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DutyRosterReleaseMailSettings()
        {
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject
        {
            get
            {
                // Only null triggers the fallback. An empty string is returned as is and does not
                // bring back the default.
                if (m_subject == null)
                {
                    return defaultSubject;
                }

                return m_subject;
            }

            set
            {
                m_subject = value;
            }
        }

        /// <summary>
        /// Gets or sets the body of the mail.
        /// </summary>
        public string Body
        {
            get
            {
                if (m_body == null)
                {
                    return defaultBody;
                }

                return m_body;
            }

            set
            {
                m_body = value;
            }
        }
    }
}
