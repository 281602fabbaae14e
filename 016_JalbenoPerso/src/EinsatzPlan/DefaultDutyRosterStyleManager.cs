/*
 * Standard styling with no comparison: display, print and note colours and the font style all come
 * from the work shift or shift itself, using the contract and print layout where the call passes
 * them.
 */
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.Perso.EinsatzPlan;

public class DefaultDutyRosterStyleManager : IDutyRosterStyleManager
{
    public BackAndForeColor GetDisplayColor(
        ts_DataContractDepartment persoContract,
        IWorkShift ws
    ) => ws.GetColors(persoContract);

    public BackAndForeColor GetPrintColor(
        ts_DataContractDepartment persoContract,
        ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout,
        IWorkShift ws
    ) => ws.GetPrintColor(persoContract, layout);

    public FontStyle GetFontStyle(IShift ws) => ws.FontStyle;

    /// <summary>
    /// No comparison roster exists here, so the change text is always empty.
    /// </summary>
    public string GetChangeText(ts_DataContractDepartment persoContract, DutyDay entry) => string.Empty;

    public BackAndForeColor GetNoteDisplayColor(
        ts_DataContractDepartment persoContract,
        IWorkShift ws
    ) => ws.NoteColors;
}
