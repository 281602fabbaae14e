namespace Jalbeno.DataClasses.Plan.CastAndPersStatusPlan
{
    /// <summary>Lays out the columns of a cast and personal-status plan.</summary>
    public interface ICastAndPersStatusPlanService
    {
        void CreatePersStatusColumns(ts_DataCastAndPersStatusPlan plan, bool showHeaderRow = false);

        void CreateCastColumns(ts_DataCastAndPersStatusPlan plan, bool withFee = false, bool withSum = true, string numberFormat = "N2", bool showHeaderRow = false, bool showWorkingTime = false);
    }
}
