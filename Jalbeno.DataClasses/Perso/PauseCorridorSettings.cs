using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Break corridors: those set on a roster day (DutyRosters.BreakCorridorSettings, XML), or one of a department's
    /// lists, which applies to days with at least MinWorkingMinutes of work.
    /// </summary>
    public class PauseCorridorSettings
    {
        public int MinWorkingMinutes { get; set; }
        public List<PauseCorridorModel> Corridors { get; set; } = new List<PauseCorridorModel>();
    }
}
