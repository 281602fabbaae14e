using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Activities
{
    [UsedImplicitly]
    public class ActivityGroupingMonth : IActivityListGrouping
    {
        #region IActivityListGrouping

        public ActivityGrouping Grouping
        {
            get { return ActivityGrouping.Month; }
        }

        /// <summary>
        /// Keys that are not a YearMonth yield an EmptyConverter; a YearMonth becomes the period
        /// covering that month.
        /// </summary>
        public IConverter GetKeyConverter(object key)
        {
            if (!(key is Framework.Tools.YearMonth))
                return new EmptyConverter();

            var month = (Framework.Tools.YearMonth)key;
            return new PeriodConverter(month.GetZeitraum());
        }

        #endregion
    }
}
