namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The payout rule of a report column (RapportColumns.PayOutRule, XML): the value (hours) above which the month value is paid out or transferred.</summary>
    public class PayOutRule
    {
        public double? PayOutValuesFrom { get; set; }
        /// <summary>The rule works on the value before the column's factor.</summary>
        public bool PayOutBeforeFactor { get; set; }
        /// <summary>The value the rule measures includes the forward and the accounts booked into the column.</summary>
        public bool RuleBasedOnAccountSum { get; set; }
        /// <summary>The threshold of a transfer is not scaled by the contract's working percent.</summary>
        public bool IgnoreWorkingPercent { get; set; }
        public tsColumnOutputTarget OutputTarget { get; set; }
        /// <summary>The value above the threshold is transferred into another account.</summary>
        public bool IsTransfer => OutputTarget == tsColumnOutputTarget.OtherTimeAccount;
    }
}
