namespace Jalbeno.Core
{
    /// <summary>
    /// A person's entitlement of one absence category in a year and the days taken of it: in total, up to the
    /// reporting date and up to the end of one status. DebitDays is the credit of the year (entitlement plus what
    /// was carried forward).
    /// </summary>
    public class PersStatusEntitlement
    {
        public double AnnualEntitlement { get; set; }
        public double AnnualForward { get; set; }
        public double DebitDays => AnnualEntitlement + AnnualForward;
        public double ApprovedDaysTotal { get; set; }
        public double RequestedDaysTotal { get; set; }
        public double ApprovedDaysToDate { get; set; }
        public double RequestedDaysToDate { get; set; }
        public double ApprovedDaysToStatusEnd { get; set; }

        public double GetRemainingDaysTotal() => DebitDays - ApprovedDaysTotal;
        public double GetRemainingDaysToDate() => DebitDays - ApprovedDaysToDate;
        public double GetRemainingDaysToStatusEnd() => DebitDays - ApprovedDaysToStatusEnd;
    }
}
