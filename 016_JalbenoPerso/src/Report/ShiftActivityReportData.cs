/*
 * Snapshot of one contract's shifts for a report period. The constructor flattens the given duty
 * entries into their working-time shifts and pairs each shift with the department day notes for
 * its date.
 */
using System.Linq;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Report
{
    public class ShiftActivityReportData
    {
        public ShiftActivityReportData(ts_DataContract contract, IEnumerable<IDataDienstplanEintrag> duties, Zeitraum period, ts_DataDayNote_C dayNotes)
        {
            Period = period;
            Contract = contract;
            // Only shifts whose IsWorkingTime is true are kept. The list is materialized once, so
            // later changes to the duties do not show here.
            WorkShifts = duties.SelectMany(d => d.GetWorkShifts()).Cast<WorkShift>().Where(s => s.IsWorkingTime)
                    .Select(s => new WorkShiftData(s, GetDepartmentDayNote(dayNotes, s)))
                    .ToList();
        }

        private string GetDepartmentDayNote(ts_DataDayNote_C dayNotes, WorkShift workShift)
        {
            // Keeps the notes dated on the shift's day whose category department equals the
            // shift's work-area department, and joins several of them with CRLF.
            return dayNotes.Where(d => d.Date == workShift.Date.ToDateTime() && (ts_DataClass)d.Category.Department == (ts_DataClass)workShift.ContractDepartment.WorkArea.Department)
                .JoinToString("\r\n", n => n.Note, JoinToStringOptions.Default);
        }

        public ts_DataContract Contract { get; private set; }
        public List<WorkShiftData> WorkShifts { get; private set; }
        public Zeitraum Period { get; private set; }
    }
}
