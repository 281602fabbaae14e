/*
 * Wraps a formula configuration with a checked flag for selection lists, and writes the checked
 * set back to a department's roster layout settings. The set is written as an id string into one
 * of two settings chosen by a web flag. A save happens only when the string differs from the
 * stored one and the department is not locked.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.DataModel
{
    public class FormulaSelectionFormula : IFormulaSelection
    {
        private readonly IFormulaConfiguration m_formula;

        public FormulaSelectionFormula(IFormulaConfiguration formula, bool selected)
        {
            m_formula = formula;
            Checked = selected;
        }

        public IFormulaConfiguration Formula
        {
            get { return m_formula; }
        }

        public bool Checked { get; set; }

        public override string ToString()
        {
            // Shows the formula name followed by its module in parentheses.
            return m_formula.Name + $" ({m_formula.Modul})";
        }

        public static void SaveFormulas([NotNull] ts_DataDepartment department, [NotNull] IEnumerable<FormulaSelectionFormula> formulas, bool web = false)
        {
            // Only checked entries contribute ids, so an empty or all-unchecked sequence yields
            // whatever JoinIdString returns for no items.
            string ids = formulas.Where(n => n.Checked).JoinIdString(n => n.Formula.FormulaConfigurationId);
            // The web flag sends the ids to WebFormulaIds; otherwise they go to FormulaIds.
            if (web)
            {
                SafeWebFormulas(department, ids);
                return;
            }

            SafeDepartmentFormulas(department, ids);
        }
        private static void SafeWebFormulas(ts_DataDepartment department, string ids)
        {
            // An unchanged id string skips the save entirely.
            if (ids != department.DutyRosterLayoutSettings.WebFormulaIds)
            {
                department.DutyRosterLayoutSettings.WebFormulaIds = ids;
                // On a locked department the new ids stay in memory but are neither marked dirty
                // nor saved.
                if (!department.IsLocked)
                {
                    department.IsDirty = true;
                    department.Save();
                }
            }
        }

        private static void SafeDepartmentFormulas(ts_DataDepartment department, string ids)
        {
            if (ids != department.DutyRosterLayoutSettings.FormulaIds)
            {
                department.DutyRosterLayoutSettings.FormulaIds = ids;
                if (!department.IsLocked)
                {
                    department.IsDirty = true;
                    department.Save();
                }
            }
        }
    }
}
