/*
 * Shift operations over duty roster entries, time accounts, contracts and shift types. They cover
 * calculating days or minutes, deleting shifts, recalculating working time and looking up a report
 * type by formula.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public interface IShiftService
    {
        /// <summary>
        /// inDays is nullable and is null when omitted.
        /// </summary>
        double GetCalculatableDaysOrMinutes(IDataDienstplanEintrag entry, ts_DataTimeAccount timeAccount,
            bool addDaysByWorkPercent, bool? inDays = null);

        /// <summary>
        /// dutyRosterManager may be omitted or passed as null.
        /// </summary>
        void DeleteShift(IDutyRoster entry, ts_Schicht shift, [CanBeNull]IDutyRosterManager dutyRosterManager = null);
        void ReCalcWorkingTime(ts_DataContract contract, Zeitraum period);
        tsReportType GetReportTypeByFormula(ts_DataTimeAccount.eFormula formula);
        bool UseAbsendDialog(ts_DataAZTypen shiftType);
    }

}
