using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Enums;
using System.Collections.Generic;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// Per-cell context for generating a single layout cell.
    /// </summary>
    public class PlanCellSettings
    {
        /// <summary>
        /// Die Settings vom LayoutPlanGenerator
        /// In Einzelfällen gibt es beim Producitonplan kein Plan.
        /// </summary>
        public PlanGenerationSettings PlanGeneratorSettings { get; set; }

        /// <summary>
        /// ist es eine Zelle aus einer Multi-Line-Spalte?
        /// </summary>
        public bool IsMultiLineCell { get; set; }

        public VAlign SpecialVerticalAlign { get; set; }

        /// <summary>
        /// Gibt an, ob die Zelle aus einer MultiLineSpalte die erste Zeile ist.
        /// </summary>
        public bool FirstRowInMultiLine { get; set; }

        /// <summary>
        /// Gibt an, ob die Zelle aus einer MultiLineSpalte die letzte Zeile ist.
        /// </summary>
        public bool LastRowInMultiLine { get; set; }

        /// <summary>
        /// Gibt die Spalte an.
        /// Im Falle eines Firstrow-MultiLine-Eintrages wird hier die letzte 
        /// Spalten in dieser Reihe, zu der die Zelle gehört, eingetragen.
        /// </summary>
        public ts_DataPlanColumn Column { get; set; }

        /// <summary>
        /// Cast used to fill the production plan, set by the caller.
        /// </summary>
        public List<ICast> ProductionPlanCast { get; set; }
    }
}
