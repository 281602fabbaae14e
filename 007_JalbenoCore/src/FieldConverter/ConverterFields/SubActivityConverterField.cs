/*
 * Supplies the sub-activities of an activity to the shared activity converter field base under the
 * field name "SubActivities". Sub-activities come only through the settings path, which queries
 * the activities whose parent is the given activity. The field-parameter path yields nothing.
 */
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class SubActivityConverterField : ActivityConverterFieldBase<ts_DataActivity>
    {
        public SubActivityConverterField()
                : base("SubActivities")
        {
        }

        protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings(ts_DataActivity data,
                                                                                ActivityConverterFieldInnerSetting innerSetting,
                                                                                ActivityFilter filter)
        {
            TsDBA connection = ts_evt.aktConnection;
            // The new filter selects the children of data. IncludeParentChildProductions follows
            // the IncludeAllMultipartProductionParts setting.
            ActivityFilter activityFilter = new ActivityFilter()
                                            {
                                                IncludeParentChildProductions =
                                                        innerSetting.IncludeAllMultipartProductionParts,
                                                ParentActivities = new[] { data }
                                            };
            // Queries through the connection held in ts_evt.aktConnection, which is shared global
            // state rather than a value passed in.
            return new ts_DataActivity_C(connection,
                                         activityFilter);
        }

        protected override IEnumerable<ts_DataActivity>
                GetActivitiesByFieldConverterParameter(ts_DataActivity data,
                                                       ActivityFieldParameter activityFieldParameter)
        {
            // Field parameters produce no sub-activities, so this path is always an empty
            // sequence.
            return Enumerable.Empty<ts_DataActivity>();
        }
    }
}
