using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of DienstAufgabenPlaner the first commit lacks: its constructor.
    public partial class DienstAufgabenPlaner
    {
        /// <summary>Plans the tasks (jobs of the day's activities) of the duty day into its working shifts with times.</summary>
        public DienstAufgabenPlaner([NotNull] DutyDay duty, [CanBeNull] IList<ActivityWithJobs> activityWithJobs)
        {
            Duty = duty;
            m_activityWithJobs = activityWithJobs ?? new List<ActivityWithJobs>();
            m_shiftPeriods = duty.WorkShifts.Where(n => n.IsWorkingTime && n.Period.HasValue).Select(n => (n.Period.Value, n.Shift)).ToList();
        }
    }
}
