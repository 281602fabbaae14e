using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// The house's settings of solo rehearsals: the coaches (repetitors) whose other engagements the daily schedule
    /// lists beside a solo training.
    /// </summary>
    [XmlRoot("SoliRehearsalSettings")]
    [SettingsInfo("Dispo", "SoliRehearsal")]
    public class SoliRehearsalSettings
    {
        public List<CoachEntry> CoachEntries { get; set; } = new List<CoachEntry>();

        /// <summary>One coach, stored by person key.</summary>
        public class CoachEntry
        {
            public int CoachId { get; set; }

            [XmlIgnore]
            public ts_DataPerson Coach => CoachId == 0 ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(CoachId);
        }
    }
}
