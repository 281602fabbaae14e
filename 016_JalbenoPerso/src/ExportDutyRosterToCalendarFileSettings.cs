/*
 * Property bag for exporting a duty roster to a calendar file: the contracts and department to
 * take, the period, the target file name and the busy state to write.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso
{
    public class ExportDutyRosterToCalendarFileSettings
    {
        public IList<ts_DataContract> Contracts { get; set; }
        public ts_DataDepartment Department { get; set; }
        public Zeitraum Period { get; set; }
        public string FileName { get; set; }
        public BusyState BusyState { get; set; }
    }
}
