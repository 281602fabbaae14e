namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The formulas of the monthly overtime report (RapportFormelMonthly): monthly, quarterly, and the quarter's last month.</summary>
    public static class DefinedFormelTyp
    {
        public const ts_DataTimeAccount.eFormula U2_Monthly = ts_DataTimeAccount.eFormula.WorkingYear;
        public const ts_DataTimeAccount.eFormula U2_Quarterly = ts_DataTimeAccount.eFormula.WorkingQuarter;
        public const ts_DataTimeAccount.eFormula U2_QuarterlyMonth = ts_DataTimeAccount.eFormula.WorkingSix_Months;
    }
}
