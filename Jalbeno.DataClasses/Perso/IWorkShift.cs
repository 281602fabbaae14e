using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A shift slot of a contract's roster day, with its day, slot and shift type.</summary>
    public interface IWorkShift : IShift
    {
        Date Date { get; }
        ts_Schicht Shift { get; }
        ts_DataAZTypen ShiftType { get; set; }
        Jalbeno.Framework.BackAndForeColor ColorsRaw { get; set; }
        DateTime? Start { get; }
        DateTime? End { get; }
        bool IsEmpty { get; }
    }
}
