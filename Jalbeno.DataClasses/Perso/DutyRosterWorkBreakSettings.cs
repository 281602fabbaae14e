using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The breaks entered on a roster day (DutyRosters.WorkBreakSettings, XML); they replace the breaks of the break rules.</summary>
    public class DutyRosterWorkBreakSettings
    {
        public List<DutyRosterWorkBreak> WorkBreaks { get; set; } = new List<DutyRosterWorkBreak>();
    }
}
