using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>
    /// A rule of the over-service formula: for a service limit compared as the rule says with ServiceLimit, that many
    /// services above the limit stay unpaid.
    /// </summary>
    [Serializable]
    public class UnpaidOverServiceRule
    {
        public enum ComparisonType
        {
            Equal = 0,
            LessThan = 1,
            LessOrEqual = 2,
            GreaterThan = 3,
            GreaterOrEqual = 4,
        }

        public ComparisonType Comparison { get; set; }
        public double ServiceLimit { get; set; }
        public double UnpaidOverServices { get; set; }

        /// <summary>Whether the (adjusted) service limit matches the rule.</summary>
        public bool PerformComparison(double serviceLimit)
        {
            switch (Comparison)
            {
                case ComparisonType.LessThan: return serviceLimit < ServiceLimit;
                case ComparisonType.LessOrEqual: return serviceLimit <= ServiceLimit;
                case ComparisonType.GreaterThan: return serviceLimit > ServiceLimit;
                case ComparisonType.GreaterOrEqual: return serviceLimit >= ServiceLimit;
                default: return serviceLimit == ServiceLimit;
            }
        }
    }
}
