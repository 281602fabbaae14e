using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of SpielplanManager the first commit lacks: the constructor the department constructor calls.
    public partial class SpielplanManager
    {
        /// <summary>The play plan of the department, with the activity schedule settings given (the department's own by default).</summary>
        public SpielplanManager([NotNull] ts_DataDepartment department, [NotNull] DutyRosterHeaderSettings headerSettings)
        {
            Abteilung = department;
            m_dutyRosterHeaderSettings = headerSettings;
            m_groupGuestPerformingStages = headerSettings.GroupGuestPerformingStages;
            m_layout = new SpielplanLayout();
        }
    }
}
