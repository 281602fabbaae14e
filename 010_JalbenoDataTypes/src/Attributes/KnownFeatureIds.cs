namespace Jalbeno.DataTypes.Attributes;

/// <summary>
/// This class holds the technical string id's of all known Jalbeno Features. The Feature Names are used to identify features in
/// various places. In some cases, however, we have already used the feature names in seperate environments and in general we would like to use
/// the same name everywhere. <br/>
/// WARNING: Changing the String name of existing features could therefore affect the functionality of existing features in the field!
/// </summary>
public static class KnownFeatureIds
{
    
    
    /// <summary>
    /// Vorstellungspunkte.
    /// </summary>
    public const string PerformancePoints = "jalbeno.dispo.performancepoints";

    /// <summary>
    /// Reisefahrplan.
    /// </summary>
    public const string JourneyTimetable = "jalbeno.dispo.JourneyTimetable";

    /// <summary>
    /// Ressourcen von Aktivitäten
    /// </summary>
    public const string ActivityResources = "jalbeno.dispo.ActivityResources";
    /// <summary>
    /// Vorsingen
    /// </summary>
    public const string Auditions = "jalbeno.dispo.Auditions";
    /// <summary>
    /// Kostenpläne
    /// </summary>
    public const string CostPlans = "jalbeno.budget.costPlanView";
}
