namespace Jalbeno.DataClasses.Personal.Arbeitszeitkonto
{
    /// <summary>Tariff settings of the salary-of-day formula (stored as the account's XML settings).</summary>
    public class CalculatedSalaryOfDaySettings
    {
        /// <summary>Split the day's salary over the cost units the day's work was booked on.</summary>
        public bool AddCostUnits { get; set; }

        /// <summary>Pay only the present time of the work blocks (paid work time with unplanned paid breaks).</summary>
        public bool OnlyPresentTime { get; set; }

        /// <summary>Round hours up (to the next full hour) before they are paid.</summary>
        public bool RoundUp { get; set; }

        /// <summary>Decimals the amounts are rounded up to (0 to 4; null or other: 2).</summary>
        public int? RoundUpDigits { get; set; }
    }
}
