using System.Windows.Forms;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A tab stop of a plan column's cells: Position in millimetres from the cell start, or from the cell end when
    /// OnCellEnd is set.
    /// </summary>
    public class PlanColumnTabulator
    {
        public HorizontalAlignment Alignment { get; set; }

        public double Position { get; set; }

        public bool OnCellEnd { get; set; }

        public FillCharacter FillCharacter { get; set; }
    }
}
