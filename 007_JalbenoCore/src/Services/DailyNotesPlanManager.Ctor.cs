using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Services
{
    // The half of DailyNotesPlanManager the first commit lacks: the constructor the duty roster print calls.
    public partial class DailyNotesPlanManager
    {
        /// <summary>The notes of the department over the period: of its print categories when print, else of its disposition categories.</summary>
        public DailyNotesPlanManager(Zeitraum period, ts_DataDepartment department, bool print)
        {
            m_period = period;
            m_department = department;
            LoadData(print);
        }
    }
}
