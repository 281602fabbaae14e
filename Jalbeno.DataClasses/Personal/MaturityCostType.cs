namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// What a fee/salary time account (and so a contract's salary rule or maturity date) pays for. Several names stand
    /// for one value, as the callers name them (German, English, French): Vst/Vorstellung/Performance,
    /// Probe/Rehearsal/FeeRehearsal/Répétition, Cover/CoverFee, Travel/Reise, Accommodation/UbernachtungReise,
    /// Miscellaneous/Sonstige/Other.
    /// </summary>
    public enum MaturityCostType
    {
        Salary = 0,
        Vst = 1, Performance = Vst, Vorstellung = Vst,
        Probe = 2, Rehearsal = Probe, FeeRehearsal = Probe, Répétition = Probe,
        Cover = 3, CoverFee = Cover,
        Travel = 4, Reise = Travel,
        Accommodation = 5, UbernachtungReise = Accommodation,
        Miscellaneous = 6, Sonstige = Miscellaneous, Other = Miscellaneous,
        ProbeFahrt = 7,
        ProbeUbernachtung = 8,
        Special = 9,
        Bonus = 10,
        extraTax = 11,
        SalaryFee = 12,
        SalaryHour = 13,
        InvoiceOnly = 14,
        SalesAmount = 15,
        FeeHour = 16,
        FeeMoney = 17,
        FeeDefault = 18,
        FeeContract = 19,
        Fee = 20,
        FixBaseAmount = 21,
        BalanceBaseAmount = 22,
        NvPerformance = 23,
        NvPerformanceOvernight = 24,
        NvTravelPerformance = 25,
        UncastedFeeCost = 26,
        TravelCosts = 27,
        OvernightStay = 28,
        Limit = 29,
        Paid = 30,
        DepositCategory = 31,
        NormalCategory = 32,
        Cachet = 33,
        Déplacement = 34,
        /// <summary>A fee the contract pays for the production as a whole (not per cast).</summary>
        Production = 35,
        /// <summary>A fee paid both per cast and for the production as a whole.</summary>
        Both = 36,
    }
}
