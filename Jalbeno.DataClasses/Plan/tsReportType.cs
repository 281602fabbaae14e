namespace Jalbeno.DataClasses.Plan
{
    /// <summary>What a document template is for (Templates.ReportType).</summary>
    public enum tsReportType
    {
        None = 0,
        ActivityList = 1,
        ef_rt_DailySchedule = 2,
        ntDienstplanAbsence = 3,
        ntDienstplanAbwesenheit = 4,
        ntDienstplanKrankeldung = 5,
    }
}
