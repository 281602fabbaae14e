using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Perso.Print.ShiftBreakColumnCountRules;
using Jalbeno.Perso.Print.ShiftColumnCountRules;

namespace Jalbeno.Perso.Print
{
    /// <summary>
    /// Layout of one printed report (Rapport) matrix: orientation, paper width and the shift and break
    /// columns before the data columns, worked out from the contract's report settings and the days of the matrix.
    /// </summary>
    public class RapportPrintMatrixSettings
    {
        public RapportPrintMatrixSettings(Rapport.RapportMatrix rapportMatrix)
        {
            var rapport = rapportMatrix.Contract.ContractType.Rapport;
            FormatSettings = rapport.FormatSettings ?? new RapportFormatSettings();
            Landscape = rapport.IsLandscape;
            var ownerGroup = rapportMatrix.Contract.OwnerGroup;
            IsArtisticContract = (ts_DataClass)ownerGroup != null && ownerGroup.IsArtistic;
            IsPersoContract = (ts_DataClass)ownerGroup != null && ownerGroup.Modul == ts_Module.Perso;

            var shiftModels = GetShiftModels(rapportMatrix);
            // Regular (plan) shifts get their own columns beside the actual ones when the matrix holds any.
            PrintRegularWorkingTimeShiftColumns = !IsArtisticContract && shiftModels.Any(n => n.RegularShift != null);
            ShiftColumnCount = ShiftColumnCountRules.ShiftColumnCountRules.GetRule(this).GetColumnCount(shiftModels);
            (UnpaidBreakColumnCount, PaidBreakColumnCount) = ShiftBreakColumnCountRule.GetRule(this).GetColumnCount(shiftModels);

            // Month name in the sum row when rows of other months are printed as well (landscape skips them).
            var month = rapportMatrix.YearMonth.GetZeitraum();
            ShowMonthNameInSumCol = rapportMatrix.YearMonth.Year > 0 && !Landscape
                && (rapportMatrix.VisiblePeriod.Start.Date < month.Start.Date || rapportMatrix.VisiblePeriod.End.Date > month.End.Date);
        }

        private static List<ShiftModel> GetShiftModels(Rapport.RapportMatrix rapportMatrix)
        {
            var result = new List<ShiftModel>();
            int from = rapportMatrix.GetIndexByDate(rapportMatrix.VisiblePeriod.Start, false);
            int to = rapportMatrix.GetIndexByDate(rapportMatrix.VisiblePeriod.End, false);
            for (int i = from; i <= to; i++)
                result.Add(new ShiftModel(rapportMatrix[i, false].Key, rapportMatrix[i, false].Value, rapportMatrix[i, true].Value));
            return result;
        }

        public RapportFormatSettings FormatSettings { get; }
        public bool Landscape { get; }
        /// <summary>Printable width in mm: A4 less the document's page margins (12 left, 10 right).</summary>
        public double PaperWith => Landscape ? 297 - 22 : 210 - 22;
        public bool IsArtisticContract { get; }
        public bool IsPersoContract { get; }
        public bool PrintRegularWorkingTimeShiftColumns { get; }

        public int ShiftColumnCount { get; }
        public int UnpaidBreakColumnCount { get; }
        public int PaidBreakColumnCount { get; }

        /// <summary>Actual shifts printed per day; with regular columns every second shift column holds a regular shift.</summary>
        public int ShiftCount => PrintRegularWorkingTimeShiftColumns ? (ShiftColumnCount + 1) / 2 : ShiftColumnCount;
        /// <summary>The actual shift (0-based) whose cell also takes the day's note: the last one.</summary>
        public int ShiftWithNote => ShiftCount - 1;
        /// <summary>The shift column of <see cref="ShiftWithNote"/>.</summary>
        public int ShiftColumnWithNoteIndex => PrintRegularWorkingTimeShiftColumns ? ShiftWithNote * 2 : ShiftWithNote;

        /// <summary>Sum and info rows put their caption over day, date, shift and break columns.</summary>
        public int SummaryRowHeaderColSpan => 2 + ShiftColumnCount + UnpaidBreakColumnCount + PaidBreakColumnCount;

        public bool ShowMonthNameInSumCol { get; }
    }
}
