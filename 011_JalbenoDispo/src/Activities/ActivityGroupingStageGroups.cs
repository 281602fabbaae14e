using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingStageGroups : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.StageGroup; }
        }

        /// <summary>
        /// Keys that are not a location group yield an EmptyConverter, so a missing or mismatched
        /// key produces an empty header rather than an exception.
        /// </summary>
        public IConverter GetKeyConverter(object key)
        {
            ts_DataLocationGroup group = key as ts_DataLocationGroup;
            if (group == null)
                return new EmptyConverter();
            return new StageGroupConverter(group);
        }

        #endregion
    }
}
