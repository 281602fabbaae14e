using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Telvalix
{
    public partial class DienstExporter
    {
        /// <summary>The roster data of the departments in the month: the work plan against the debit plan; free days are those on the free-day account.</summary>
        public DienstExporter(ts_DataDepartment[] departments, YearMonth month)
        {
            m_abteilungen = departments;
            m_exportPeriode = month.GetZeitraum();
            m_arbeitsplan = ts_DataRosterType_C.GetArbeitsplan();
            m_sollplan = ts_DataRosterType_C.GetSollplan();
            m_freikonto = ts_DataTimeAccount_C.GetFreeDay();
        }
    }
}
