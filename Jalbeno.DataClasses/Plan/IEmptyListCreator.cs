namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Adds columns and field contents to a plan layout.</summary>
    public interface IEmptyListCreator
    {
        ts_DataPlanColumn CreateColumn(ts_DataPlanLayout plan, string header, int width);
        ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname);
    }
}
