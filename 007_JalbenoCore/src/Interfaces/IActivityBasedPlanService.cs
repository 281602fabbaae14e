/*
 * Declares operations on activity-based plans. These cover copying a single column, a complete
 * column, column contents, or a whole layout into an existing target. They also cover initializing
 * new columns and contents against their parent, building a column header, computing free page
 * space, and listing schedules and default schedule periods.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public interface IActivityBasedPlanService
    {
        /// <summary>
        /// Requires a non-null converter to turn a column content into a list of conditions.
        /// </summary>
        List<ICondition> GetCondition(ts_DataPlanColumnContent planLayout, [NotNull] IConverter converter);

        [NotNull]
        ts_DataPlanColumn CopyPlanColumn([NotNull] ts_DataPlanColumn source);

        [NotNull]
        ts_DataPlanColumn CopyCompleteColumn(ts_DataPlanColumn source);

        /// <summary>
        /// Returns a non-null sequence. The footer flag selects which group of contents is copied.
        /// </summary>
        [NotNull]
        IEnumerable<ts_DataPlanColumnContent> CopyColumnContents(ts_DataPlanColumn source, bool footer);

        /// <summary>
        /// Copies into an existing target layout instead of returning a new one. Both layouts must
        /// be non-null.
        /// </summary>
        void CopyCompletePlan([NotNull] ts_DataPlanLayout source, [NotNull] ts_DataPlanLayout target);

        string GenerateHeaderByStages(ts_DataPlanColumn column);

        void InitializeNewPlanColumn(ts_DataPlanColumn newCol, ts_DataActivityBasedPlanBase plan);

        void InitializeNewPlanContent(ts_DataPlanColumnContent newContent, ts_DataPlanColumn column);

        /// <summary>
        /// getColumnsFunc is optional and defaults to null. When it is given, it supplies the
        /// columns for each layout.
        /// </summary>
        double CalculateFreePageSpace(ts_DataActivityBasedPlanBase plan, Func<ts_DataPlanLayout, List<ts_DataPlanColumn>> getColumnsFunc = null);

        /// <summary>
        /// Marked UsedImplicitly. Each tuple pairs a layout with a boolean, and the user must be
        /// non-null.
        /// </summary>
        [UsedImplicitly]
        IEnumerable<Tuple<ts_DataPlanLayout, bool>> GetSchedulesForUser([NotNull] ts_DataUser user);

        [NotNull]
        IEnumerable<ts_DataActivityBasedPlanBase> GetSchedules();

        /// <summary>
        /// Builds a Zeitraum from a period type, an anchor date and a count of periods.
        /// </summary>
        Zeitraum GetDefaultSchedulePeriod(SchedulePeriodType periodType, DateTime date, int periodCount);

        ts_DataPlanColumnContent CopyPlanColumnContent([NotNull] ts_DataPlanColumnContent source);
    }
}
