using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How the holiday entitlement of an entitlement model is calculated (its XmlSettings).</summary>
    public class HolidayCalculationModelSettings
    {
        /// <summary>From this month of employment on the full entitlement is due, when the model sets none.</summary>
        public const int FullDemandAfterMonthCountDefault = 6;

        public int? FullDemandAfterMonthCount { get; set; }
        public int MinDemandAfterMonthCount { get; set; }
        public double? MaxDays { get; set; }
        public bool RoundUp { get; set; }
        public bool BasedOnPeriodOfEmployment { get; set; }
        public bool BasedOnWeeksOfEmployment { get; set; }
        public bool StoreEntitlementInMonthOfEmploymentStart { get; set; }
        public int MaxDaysBetweenContracts { get; set; }
        /// <summary>How special leave days are spread over a part year, per number of special leave days.</summary>
        public List<SpecialLeaveDayDistributionSet> SpecialLeaveDayDistributions { get; set; } = new List<SpecialLeaveDayDistributionSet>();
    }
}
