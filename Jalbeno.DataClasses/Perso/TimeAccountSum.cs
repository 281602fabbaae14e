namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The booked parts of a contract's time-account balance: carried forward, annual entitlement, corrections, transfers.</summary>
    public class TimeAccountSum
    {
        /// <summary>Carried forward from the previous period (year close).</summary>
        public double Forward { get; set; }
        /// <summary>The entitlement or target of the period (e.g. the annual holiday).</summary>
        public double Annual { get; set; }
        public double Correction { get; set; }
        /// <summary>Booked over from another time account.</summary>
        public double ValueFromOtherAccount { get; set; }

        public double Sum => Forward + Annual + Correction + ValueFromOtherAccount;
    }
}
