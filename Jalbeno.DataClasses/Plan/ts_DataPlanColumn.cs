using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.PlanGenerator;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A column of a plan layout: header, width, format, the fields of its body (Layout) and footer, and what it
    /// filters (stages, activity types, times of day, production, persons).
    /// </summary>
    public class ts_DataPlanColumn
    {
        public ts_DataPlanColumn()
        {
            Layout = new PlanColumnContentCollection(this, false);
            Footer = new PlanColumnContentCollection(this, true);
        }

        /// <summary>The layout the column belongs to.</summary>
        public ts_DataPlanLayout Plan { get; set; }
        public int Sort { get; set; }
        public string ColumnHeader { get; set; }
        public int ColumnWidth { get; set; }
        public ColumnFunction? Function { get; set; }
        public PlanColumnContentCollection Layout { get; }
        public PlanColumnContentCollection Footer { get; }

        #region format
        public FontInfo FontInfo { get; set; }
        public HAlign Alignment { get; set; }
        public HAlign HAlign { get => Alignment; set => Alignment = value; }
        public VAlign VerticalAlign { get; set; }
        public double Indention { get; set; }
        public bool NoBorders { get; set; }
        /// <summary>Whether equal cells of following rows merge into one.</summary>
        public bool MergeRows { get; set; }
        /// <summary>The text between two activities in a cell ("\n" for a new line).</summary>
        public string AppointmentSeperator { get; set; }
        public bool UseTextFields { get; set; }
        /// <summary>Whether the column's sum is printed below the table.</summary>
        public bool PrintSum { get; set; }
        /// <summary>The day colors (Sundays, holidays, ...) the column's cells take.</summary>
        public SystemDayBasedColors UsedSystemDayBasedColors { get; set; }
        /// <summary>The tab stops of the column's cells.</summary>
        public List<PlanColumnTabulator> Tabulators { get; set; } = new List<PlanColumnTabulator>();
        #endregion

        #region filter
        /// <summary>The stages the column shows (all when empty); NegateLocationFilter shows all others.</summary>
        public List<ts_DataLocation> Stages { get; set; } = new List<ts_DataLocation>();
        public bool NegateLocationFilter { get; set; }
        /// <summary>The names of the stages chosen in the stage tree.</summary>
        public List<string> StageNodes { get; set; } = new List<string>();
        /// <summary>The names of the activity types chosen in the activity type tree.</summary>
        public List<string> CategoryNodes { get; set; } = new List<string>();
        /// <summary>Stages whose name is not printed in the cells.</summary>
        public List<ts_DataLocation> NoPrintStages { get; set; } = new List<ts_DataLocation>();
        public bool OrderByStage { get; set; }
        /// <summary>Whether activities on stages away from the house are placed by day only, not by their times.</summary>
        public bool IgnoreTimesOnForeignStages { get; set; }
        public bool ProductionStageFilter { get; set; }
        public ProductionPlanFilter ProductionPlanFilter { get; set; }
        public PlanColumnPersonsFilterStyle FilterStyle { get; set; }
        /// <summary>Activities starting from this time of day (on the base date), if set.</summary>
        public DateTime? TimeOfDayStartFilter { get; set; }
        /// <summary>Activities starting until this time of day (on the base date), if set.</summary>
        public DateTime? TimeOfDayEndFilter { get; set; }
        /// <summary>A column printing no activities (a fixed text, a time block, ...).</summary>
        public bool IsColumnWithoutActivities { get; set; }
        /// <summary>The conditions of the column (serialized).</summary>
        public string Condition { get; set; }
        #endregion

        public override string ToString() => ColumnHeader;
    }
}
