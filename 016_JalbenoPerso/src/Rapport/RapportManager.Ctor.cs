/*
 * Creates a report manager from a report period, its contracts and optional print settings, after
 * the chained constructor has stored the services. It also queries the contracts whose main
 * department in a given month is one of the given departments.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;

namespace Jalbeno.Perso.Rapport
{
    public partial class RapportManager
    {
        /// <summary>The reports of the contracts for the period; print settings may change which columns show.</summary>
        public RapportManager(ReportPeriod reportPeriod, IList<ts_DataContract> contracts, IFormulaInformationRepository formulaInformationRepository,
            IActivityDepartmentInformationService activityDepartmentInformationService, IShiftService shiftService, RapportPrintSettings rapPrintsettings = null)
            : this(formulaInformationRepository, activityDepartmentInformationService, shiftService)
        {
            m_reportPeriod = reportPeriod;
            m_contracts = contracts;
            // May stay null; it is passed unchanged to every RapportMatrix built later.
            m_rapPrintsettings = rapPrintsettings;
        }

        /// <summary>The contracts whose main work area in the month belongs to one of the departments.</summary>
        public static IList<ts_DataContract> GetContractsByDepartments(IEnumerable<ts_DataDepartment> departments, YearMonth month)
        {
            // The filter spans the whole month, keeps only main-department matches and preloads
            // the department associations along with the contracts.
            var filter = new ContractFilter
            {
                Period = month.GetZeitraum(),
                Departments = departments.ToList(),
                OnlyMainDepartment = true,
                PreLoadingData = ContractFilter.PreLoading.DepartmentAssocs,
            };
            return new ts_DataContract_C(ts_evt.aktConnection, filter).ToList();
        }
    }
}
