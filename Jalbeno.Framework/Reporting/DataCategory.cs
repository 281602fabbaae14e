namespace Jalbeno.Framework.Reporting
{
    /// <summary>What kind of data a report column holds.</summary>
    public enum DataCategory
    {
        Internal,
        Date,
        Time,
        Production,
        PerformanceStage,
        ActivityType,
        ArtisticNote,
        TechnicalNote,
        Status
    }
}
