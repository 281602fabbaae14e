using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Print
{
    /// <summary>What the header and footer texts of a printed duty roster are filled from: its departments, period and entry type.</summary>
    public class RosterModel
    {
        public IList<ts_DataDepartment> Departments { get; set; }

        public Zeitraum Period { get; set; }

        public ts_DataRosterType EntryType { get; set; }
    }
}
