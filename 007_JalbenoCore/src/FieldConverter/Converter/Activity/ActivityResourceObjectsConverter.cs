/*
 * Exposes a resource object assigned to an activity as fields, plus sub-converters for the linked
 * activity and resource object. Field names and sub-converter prefixes are both matched ignoring
 * case. The static tables are shared by all instances under the "activityresourceobjects." prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    public class ActivityResourceObjectsConverter : ConverterBase<ts_DataActivityResourceObject>
    {
        /// <summary>
        /// The offsets use "n0" (grouped, no decimals) and the charged value uses "N2" (two
        /// decimals). A null ChargedValue is replaced by 0, so it prints as 0.00 rather than
        /// staying blank.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicConverterField<ts_DataActivityResourceObject>("note", Resources.ActivityResourceObjectsConverter_ActivityResourceObjectsConverter_Note_Description, (o,s) => o.Note),
            new DynamicPeriodConverterField<ts_DataActivityResourceObject>("blockingPeriod", Resources.ActivityResourceObjectsConverter_ActivityResourceObjectsConverter_blockingperiod_Description, (o, setting) => new Tuple<Zeitraum, string>(o.BlockingPeriod, string.IsNullOrEmpty(setting.Pattern) ? "[period]" : $"[period:{setting.Pattern}]")),
            new DynamicNumberConverterField<ts_DataActivityResourceObject>("startoffsetMinutes", Resources.ActivityResourceObjectsConverter_ActivityResourceObjectsConverter_StartOffset_Description, o => o.StartOffset, "n0"),
            new DynamicNumberConverterField<ts_DataActivityResourceObject>("endoffsetMinutes", Resources.ActivityResourceObjectsConverter_ActivityResourceObjectsConverter_EndOffset_Description, o => o.EndOffset, "n0"),
            new DynamicNumberConverterField<ts_DataActivityResourceObject>("chargedValue", "", o => o.ChargedValue ?? 0, "N2")
        }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, Func<ts_DataActivityResourceObject, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataActivityResourceObject, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"activity.", GetActivityConverter},
            {"resourceObject.", GetResourceObjectConverter},
        };

        /// <summary>
        /// The single-item, IList and IEnumerable overloads all pass their argument straight to
        /// ConverterBase.
        /// </summary>
        public ActivityResourceObjectsConverter([CanBeNull] ts_DataActivityResourceObject data) : base(data)
        {
        }

        public ActivityResourceObjectsConverter([CanBeNull] IList<ts_DataActivityResourceObject> data) : base(data)
        {
        }

        public ActivityResourceObjectsConverter([CanBeNull] IEnumerable<ts_DataActivityResourceObject> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "activityresourceobjects.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
        public override Dictionary<string, Func<ts_DataActivityResourceObject, IConverter>> SubConverter => SubConverterLookup;

        /// <summary>
        /// A null row yields a ResourceObjectConverter over a typed null, and the cast selects the
        /// single-item constructor over the list overloads.
        /// </summary>
        private static IConverter GetResourceObjectConverter(ts_DataActivityResourceObject arg)
        {
            if (arg == null)
                return new ResourceObjectConverter((ts_DataResourceObject) null);
            return new ResourceObjectConverter(arg.ResourceObject);
        }

        /// <summary>
        /// Handles null the same way as GetResourceObjectConverter but wraps the linked Activity
        /// instead.
        /// </summary>
        private static IConverter GetActivityConverter(ts_DataActivityResourceObject arg)
        {
            if (arg == null)
                return new ActivityConverter((ts_DataActivity) null);
            return new ActivityConverter(arg.Activity);
        }
    }
}
