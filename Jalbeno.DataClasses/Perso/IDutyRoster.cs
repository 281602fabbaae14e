using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A stored duty-roster row of a contract and day (ts_DataDutyRoster), as shift deletion and break reading use it.</summary>
    public interface IDutyRoster
    {
        DateTime Date { get; }
        ts_DataContractDepartment ContractDepartment { get; }
        /// <summary>The shift of the slot; changes to it are written to the row.</summary>
        DutyDayShift GetWorkShift(ts_Schicht shift);
        /// <summary>One block per shift with times, in slot order.</summary>
        List<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks();
    }
}
