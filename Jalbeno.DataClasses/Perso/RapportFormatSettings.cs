using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How a report (Rapport) is printed; stored as XML in Rapports.FormatSettings. -1 (or null) bounds mean no bound.</summary>
    public class RapportFormatSettings
    {
        public int MinShiftColumnCount { get; set; } = -1;
        public int MaxShiftColumnCount { get; set; } = -1;

        public bool ShowShiftBreakColumns { get; set; }
        public int? MinShiftUnpaidBreakColumnCount { get; set; }
        public int? MaxShiftUnpaidBreakColumnCount { get; set; }
        public int? MinShiftPaidBreakColumnCount { get; set; }
        public int? MaxShiftPaidBreakColumnCount { get; set; }

        /// <summary>Widths of a shift and of a break column; 0: the default width.</summary>
        public int ShiftColumnWidth { get; set; }
        public int ShiftBreakColumnWidth { get; set; }

        /// <summary>Text printed below the report's table.</summary>
        public string AfterTableText { get; set; }
        public FontInfo AfterTableTextFont { get; set; } = new FontInfo();

        /// <summary>Columns summed from other accounts are summed even when they are visible.</summary>
        public bool AlwaysSumFromDifferentAccount { get; set; }
        public bool ShowCostUnits { get; set; }
    }
}
