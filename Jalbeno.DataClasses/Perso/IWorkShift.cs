using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A shift slot of a contract's roster day, with its day, slot and shift type.</summary>
    public interface IWorkShift : IShift
    {
        Date Date { get; }
        new ts_Schicht Shift { get; }
        new ts_DataAZTypen ShiftType { get; set; }
        Jalbeno.Framework.BackAndForeColor ColorsRaw { get; set; }
        DateTime? Start { get; }
        DateTime? End { get; }
        bool IsEmpty { get; }
        /// <summary>The shift's planning state (planned, or the state of the absence approval it books).</summary>
        ts_DataDutyRoster.PlanningStatus PlanningStatus { get; set; }
        /// <summary>The colours the slot shows in the roster of the contract's work area.</summary>
        Jalbeno.Framework.BackAndForeColor GetColors(Personal.ts_DataContractDepartment persoContract);
        /// <summary>The colours the slot is printed in with the layout.</summary>
        Jalbeno.Framework.BackAndForeColor GetPrintColor(Personal.ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout);
        /// <summary>The colours of the slot's note.</summary>
        Jalbeno.Framework.BackAndForeColor NoteColors { get; }
    }
}
