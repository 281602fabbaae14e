using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How a time account's value is put out (paid, booked elsewhere) by the monthly report of a contract's time account usage.</summary>
    [Flags]
    public enum TimeAccountOutputBehavior
    {
        PayOutStandard = 1,
        PreferedUserConfirmation = 2,
        Programmatic = 4,
        OutputHoursAndPayout = 8,
        IncompleteWorkingTime = 16,
        UncoveredWorkingTime = 32,
        /// <summary>The better (worse) of two values is kept in the effective account; the other stays in it too.</summary>
        ZC_BestValue = 64,
        ZC_WorstValue = 128,
        Consumed = 256,
    }
}
