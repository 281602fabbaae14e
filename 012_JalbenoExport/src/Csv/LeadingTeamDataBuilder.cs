namespace Jalbeno.Export.Csv
{
    /// <summary>
    /// The role types ("leading teams") of the CSV versions 1.0 to 1.3, written as the role categories of version 1.4
    /// write them (leadingteams.csv, rolecategories.csv).
    /// </summary>
    public class LeadingTeamDataBuilder : Csv1_4.RoleCategoryDataBuilder
    {
    }
}
