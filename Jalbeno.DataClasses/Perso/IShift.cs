using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One shift slot of a duty-roster day: its times (null when it has none), note and shift/absence type.</summary>
    public interface IShift
    {
        Zeitraum? Period { get; set; }
        string Note { get; set; }
        IAbsentStatus AbsentShift { get; }
        /// <summary>The text of the roster cell: the shift type's code or the times.</summary>
        string DisplayString { get; }
        int WorkingMinutes { get; }
        /// <summary>The time account the shift type books to; null without a shift type.</summary>
        ts_DataTimeAccount TimeAccount { get; }
        /// <summary>The shift or absence type; null when the slot has none.</summary>
        ts_DataAZTypen ShiftType { get; }
        /// <summary>Whether the slot is working time (it has times).</summary>
        bool IsWorkingTime { get; }
        /// <summary>The slot (1 to 3) of the day.</summary>
        ts_Schicht Shift { get; }
        /// <summary>The font the slot shows in.</summary>
        System.Drawing.FontStyle FontStyle { get; }
    }
}
