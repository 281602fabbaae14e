namespace Jalbeno.Framework.PlanGenerator
{
    /// <summary>
    /// How a plan column with a persons filter shows activities.
    /// </summary>
    public enum PlanColumnPersonsFilterStyle
    {
        /// <summary>An activity is shown if one of the filtered persons is cast in it.</summary>
        ShowActivityIfAnyPersonContained = 0,
        /// <summary>All activities of the cell are shown if one of the filtered persons is cast in any of them.</summary>
        ShowAllActivitiesIfAnyPersonContained = 1,
        /// <summary>No activity is shown if one of the filtered persons is cast in it.</summary>
        ShowNoneOnePersonContained = 2,
    }
}
