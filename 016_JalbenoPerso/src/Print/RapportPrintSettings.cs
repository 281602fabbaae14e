using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Print
{
    /// <summary>Settings of a report (Rapport) print run; saved as XML with the print settings.</summary>
    public class RapportPrintSettings
    {
        /// <summary>Print every column of the reports, also those their layout hides or shows only with values.</summary>
        public bool PrintAllColumns { get; set; }

        /// <summary>The visibility a column with the given visibility is printed with; null: its own.</summary>
        public ts_DataRapportColumn.RapportColVisibility? GetVisibility(ts_DataRapportColumn.RapportColVisibility visibility)
            => PrintAllColumns ? ts_DataRapportColumn.RapportColVisibility.Visible : null;
    }
}
