namespace Jalbeno.Framework.Reporting
{
    /// <summary>The names of the report columns, shared by the tables that offer them.</summary>
    public static class ColNames
    {
        public const string ActivityId = "ActivityId";
        public const string ActivityType = "ActivityType";
        public const string ArtisticNote = "ArtisticNote";
        public const string Date = "Date";
        public const string End = "End";
        public const string PerformanceStage = "PerformanceStage";
        public const string Production = "Production";
        public const string Start = "Start";
        public const string Status = "Status";
        public const string TechnicalNote = "TechnicalNote";
    }
}
