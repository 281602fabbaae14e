namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    ///     Settings that control how contract dates should behave
    /// </summary>
    public class ContractSettings
    {
        /// <summary>
        ///     If true, toDoDate is set to the time of the StartTime Property
        /// </summary>
        public bool ConsiderStartTimeOfContractDatesOnToDoChecking { get; set; }

        /// <summary>
        ///     If true, the time is displayed in addition to the date of the contract date.
        /// </summary>
        public bool ShowStartTimeForContractDates { get; set; }

        /// <summary>
        ///     If true, each contract date is printed with the corresponding start time next to it.
        /// </summary>
        public bool PrintStartTimeOfPerformancesInContractDocuments { get; set; }
    }
}
