using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    // The half of MonatsabschlussManager the first commit lacks: the constructor TimeAccountManager calls and the
    // two helpers DoAbschluss calls.
    public partial class MonatsabschlussManager
    {
        /// <summary>The closing of the month over the reports of the report manager.</summary>
        public MonatsabschlussManager(RapportManager reportManager, YearMonth monthToClose)
        {
            m_reportManager = reportManager;
            m_monthToClose = monthToClose;
            m_log = new Lazy<ILog>(() => LogManager.GetLogger<MonatsabschlussManager>());
            m_settingsService = new Lazy<ISettingsService>(() => Dependency.Resolve<ISettingsService>());
        }

        /// <summary>
        /// Automatic values of the types the closing writes; a real closing books them anew, so stale ones
        /// (e.g. of columns no longer in the report) are removed first. Hand-entered values stay.
        /// </summary>
        private static bool IsRemovedBeforeClosing(ts_DataTimeAccountMonthValue value)
        {
            return !value.IsManualEntry && new[]
            {
                ts_DataTimeAccountMonthValue.eZmType.zmtClosePrimary, ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlung,
                ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlungBeforeFactor, ts_DataTimeAccountMonthValue.eZmType.zmtTransferOut,
                ts_DataTimeAccountMonthValue.eZmType.zmtTransferIn
            }.Contains(value.ZmType);
        }

        /// <summary>Stores the closed month on each department (reloaded by its key) that is not closed that far yet.</summary>
        private static void UpdateDepartmentsMonthClosingValue(IEnumerable<ts_DataDepartment> departments, YearMonth month, Lazy<ILog> log)
        {
            foreach (var department in departments)
            {
                var stored = new ts_DataDepartment_C(ts_evt.aktConnection, department.DepartmentId).FirstOrDefault();
                if (stored == null)
                {
                    log.Value.Error(string.Format(Properties.Resources.MonatsabschlussManager_UpdateDepartmentsMonthClosingValue_ErrorMessage, department.DepartmentId));
                    continue;
                }
                if (stored.MonthClosedUntil < month.LastDay)
                {
                    stored.MAYearMonth = month;
                    stored.Save();
                    department.MAYearMonth = month;
                }
            }
        }
    }
}
