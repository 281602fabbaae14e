/*
 * Holds the rendered result of one roster cell (text, note, colours, font and alignment), plus the
 * duty day and the set of shift slots the cell covers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Perso.Print
{
    internal class Shift
    {
        public HashSet<ts_Schicht> IncludedShifts { get; set; }
        /// <summary>
        /// Resolves each included slot through ShiftEntry and drops missing ones; both properties
        /// must be set first.
        /// </summary>
        public IList<WorkShift> GetShifts()
        {
            return IncludedShifts.Select(n => ShiftEntry.GetWorkShift(n)).Where(n => n != null).Cast<WorkShift>().ToList();
        }
        [CanBeNull]
        public string Text { get; set; }
        public HAlign Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public string Note { get; set; }
        public FontStyle FontStyle { get; set; }
        public Jalbeno.Framework.BackAndForeColor NoteColors { get; set; }

        public DutyDay ShiftEntry { get; set; }
    }
}
