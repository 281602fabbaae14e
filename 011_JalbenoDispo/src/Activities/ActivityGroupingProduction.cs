using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
    public class ActivityGroupingProduction : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Production; }
        }

        /// <summary>
        /// Keys that are not a production yield an EmptyConverter; productions are converted
        /// against ts_DateTime.BaseDatePeriod rather than the report period.
        /// </summary>
        public IConverter GetKeyConverter(object key)
        {
            ts_DataProduction prod = key as ts_DataProduction;
            if (prod == null)
                return new EmptyConverter();
            return new ProductionConverter(prod, ts_DateTime.BaseDatePeriod);
        }

        #endregion
    }
}
