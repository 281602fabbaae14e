namespace Jalbeno.DataClasses.Perso
{
    /// <summary>What a report column computes and how it puts it out: its account, the account it books into, unit, factor and formula settings.</summary>
    public interface IFormulaOutputSettings
    {
        ts_DataTimeAccount TimeAccount { get; }
        /// <summary>The account the values are booked into (a report column's own account when it names no other).</summary>
        ts_DataTimeAccount InAccount { get; }
        bool IsMinute { get; }
        float Factor { get; }
        /// <summary>The column counts days (one per day with a value) instead of summing values.</summary>
        bool NumberOfDays { get; }
        /// <summary>The column's formula settings, read from their XML; null when none are stored.</summary>
        object FormulaSettingsObject { get; }
        /// <summary>The formula settings read as the type the formula's information names (FormulaSettingsObject when it names none).</summary>
        object GetFormulaSettingsObject(Report.IFormulaInformationRepository formulaInformationRepository);
    }
}
