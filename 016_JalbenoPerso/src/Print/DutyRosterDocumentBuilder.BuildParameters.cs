using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Print
{
    public partial class DutyRosterDocumentBuilder
    {
        public partial class BuildParameters
        {
            /// <summary>
            /// The parameters of a roster printed with the layout for the department: a day has the layout's shift
            /// columns, a note column when the layout gives notes a width, and a working-time column when it gives
            /// that a width; the sum columns are the layout's that still exist.
            /// </summary>
            public BuildParameters(ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, ts_DataRosterType departmentEntryType, ts_DataDepartment referenceDepartment)
            {
                LayoutSettings = layout;
                DepartmentEntryType = departmentEntryType;
                ReferenceDepartment = referenceDepartment;
                SeparateShiftNotes = referenceDepartment?.SeparateShiftNotes ?? false;
                IsMonthPeriod = layout.IsMonthPeriod;
                IsNoteInSeparateColumn = layout.ColumnWidthNote > 0;
                NumSumColumns = layout.RosterPrintColumnSettingsFiltered.Count;
                NumColumnsPerDay = layout.ShiftCols + (IsNoteInSeparateColumn ? 1 : 0) + (layout.ColumnWidthWorkingTime > 0 ? 1 : 0);
            }
        }
    }
}
