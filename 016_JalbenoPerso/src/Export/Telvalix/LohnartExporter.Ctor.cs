using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Telvalix
{
    public partial class LohnartExporter
    {
        /// <summary>The wage types of the departments' contracts in the month.</summary>
        public LohnartExporter(ts_DataDepartment[] departments, YearMonth month)
        {
            m_abteilungen = departments;
            m_exportMonat = month;
        }
    }
}
