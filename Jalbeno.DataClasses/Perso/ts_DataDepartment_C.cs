using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataDepartment_C : ts_DataBase_C<ts_DataDepartment>
    {
        public ts_DataDepartment_C(TsDBA connection) : base(connection) { }
        public ts_DataDepartment_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>
        /// The format of an activity cell in a printed roster header for departments without their own: times, type,
        /// rehearsal number and department note, then (after \n, as the default cell text) title and technical note; with the qualifications on a third line.
        /// </summary>
        public static string GetDefaultDutyRosterHeaderCellFormat(bool withQualifications) =>
            @"[activity.times] [activity.typeShort] [activity.stageRehearsalNumber] [DepartmentNote]\n[activity.titleFormatted] [activity.noteTechnical]"
            + (withQualifications ? @"\n[Qualifications]" : string.Empty);
    }
}
