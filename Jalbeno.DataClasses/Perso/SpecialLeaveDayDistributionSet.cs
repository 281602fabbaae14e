using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>For contracts with SpecialLeaveDays special leave days: the extra days after so many months.</summary>
    public class SpecialLeaveDayDistributionSet
    {
        public int SpecialLeaveDays { get; set; }
        public List<ExtraDayDistributionRule> DistributionRules { get; set; } = new List<ExtraDayDistributionRule>();
    }
}
