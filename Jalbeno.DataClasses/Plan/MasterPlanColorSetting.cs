namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Where a plan takes the colours of an activity from.</summary>
    public enum MasterPlanColorSetting
    {
        /// <summary>The colours of the production's genre (public activity types only).</summary>
        Production = 0,
        Type = Production,
        /// <summary>The activity's own title colours.</summary>
        Auff = 1,
        Activity = Auff,
        /// <summary>The colours of the activity type.</summary>
        ActivityType = 2,
        /// <summary>The colours of the plan's colour table.</summary>
        ColorTable = 3,
    }
}
