/*
 * Declares the calls that build an activity list layout: a column is created on a plan first, and
 * each content call then adds one field to that column.
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Adds columns and field contents (plain, date, times, production number, subscriptions) to an activity list layout.</summary>
    public interface IActivityListCreator
    {
        ts_DataPlanColumn CreateColumn(ts_DataPlanLayout plan, string header, int width);
        /// <summary>
        /// With footer set, the field goes to the column's footer rows instead of its body.
        /// </summary>
        ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname, bool footer = false);
        ts_DataPlanColumnContent CreateDateContent(ts_DataPlanColumn col, string format);
        ts_DataPlanColumnContent CreateTimesContent(ts_DataPlanColumn col, ts_TimeFormat format = ts_TimeFormat.HH_mm___HH_mm);
        ts_DataPlanColumnContent CreateProductionNoContent(ts_DataPlanColumn col, string fieldformat, bool allSeasons);
        ts_DataPlanColumnContent CreateSubscriptionContent(ts_DataPlanColumn col, string innerfield);
    }
}
