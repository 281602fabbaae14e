using System.Drawing;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Applies styles and colors for the duty roster / duty roster print.
    /// </summary>
    public interface IDutyRosterStyleManager
    {
        /// <summary>
        /// Returns the <see cref="BackAndForeColor"/> to use for the given duty day.
        /// </summary>
        BackAndForeColor GetDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws);

        /// <summary>
        /// Returns the <see cref="BackAndForeColor"/> to use for the given duty day.
        /// </summary>
        BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, IWorkShift ws);

        /// <summary>
        /// Returns the font style to use for a duty day
        /// </summary>
        FontStyle GetFontStyle(IShift ws);

        /// <summary>
        /// Returns the <see cref="BackAndForeColor"/> to use for the given duty day.
        /// </summary>
        BackAndForeColor GetNoteDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws);

        /// <summary>
        /// Gets the text shown if <see cref="IDutyRosterEntry.InfoChange"/> is set to true.
        /// </summary>
        string GetChangeText(ts_DataContractDepartment persoContract, DutyDay entry);
    }
}
