using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingStages : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Stage; }
        }

        /// <summary>
        /// Keys that are not a stage (ts_DataLocation) yield an EmptyConverter, so the group header
        /// stays empty instead of failing.
        /// </summary>
        public IConverter GetKeyConverter(object key)
        {
            ts_DataLocation stage = key as ts_DataLocation;
            if (stage == null)
                return new EmptyConverter();
            return new StageConverter(stage);
        }

        #endregion
    }
}
