using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Perso.Print
{
    /// <summary>The options of the printed month sums of the reports: the payout and transfer rows, repeated names and a signature column of its width (mm).</summary>
    [SettingsInfo("Report", "RapportMonthSumPrintSettings")]
    public class RapportMonthSumPrintSettings
    {
        public bool ShowPayoutRows { get; set; }
        public bool ShowTransferRows { get; set; }
        /// <summary>Whether the person's name is repeated on the payout and transfer rows.</summary>
        public bool RepeatNames { get; set; }
        public bool AddSignatureColumn { get; set; }
        public double SignatureColumnWidth { get; set; }
    }
}
