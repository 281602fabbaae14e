using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Perso.DutyRosterRelease
{
    /// <summary>
    /// This class is stored as settings under the "DutyRoster" group.
    /// </summary>
    [XmlRoot]
    [SettingsInfo("DutyRoster", "DutyRosterChangeNoteTemplates")]
    public class DutyRosterChangeNoteTemplatesSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DutyRosterChangeNoteTemplatesSettings()
        {
        }

        /// <summary>
        /// Gets or sets the change note templates.
        /// </summary>
        /// <value>
        /// The change note templates.
        /// </value>
        public string[] ChangeNoteTemplates { get; set; }
    }
}
