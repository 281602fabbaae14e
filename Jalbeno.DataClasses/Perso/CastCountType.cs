namespace Jalbeno.DataClasses.Perso
{
    /// <summary>What is counted of casts: by department, activities, abandonments (per activity or per half day), handling or credit time.</summary>
    public enum CastCountType
    {
        Department,
        ActivityCount,
        SuccessfulActivityCount,
        Abandonment,
        AbandonmentBefore,
        AbandonmentTime,
        Handling,
        HandlingCallCount,
        NormalizedHandlingCallCount,
        CreditTimeActivityCount,
        CreditActivityTimePerHour,
    }
}
