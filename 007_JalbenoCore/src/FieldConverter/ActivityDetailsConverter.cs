/*
 * Exposes an activity's detail values as named text fields under the prefix "activityDetails".
 * Each field is a delegate that reads from the activity's AuffDetails and yields an empty string
 * when the details or the nested value are null. Two flag fields read PublishVK and PublishWeb
 * directly off the activity. The field table is static and shared by every instance, and the
 * constructors only hand the data to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class ActivityDetailsConverter : ConverterBase<ts_DataActivity>
    {
        /// <summary>
        /// Built once per type. ToDictionary throws if two names collide, ignoring case, so a new
        /// field needs a name unique in that sense. Both "specialprice" and "priceGroupSpecial"
        /// read SpecialFreePrice. Dates use ToShortDateString, so their format follows the current
        /// culture. "preSaleState" carries an ObsoleteAttribute whose message points to a
        /// sub-converter field.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fields = new List<IConverterField>
                                                                      {
                                                                                new DynamicConverterField<ts_DataActivity>("numberexternal",
                                                                                                   (data, s) => data.AuffDetails?.ExterneSpielplanID.ToString() ?? string.Empty),
                                                                                new DynamicConverterField<ts_DataActivity>("specialprice", (data, s) => data.AuffDetails?.SpecialFreePrice ?? string.Empty),
                                                                                new DynamicConverterField<ts_DataActivity>("presaleStart", (data, s) => data.AuffDetails?.StartVK?.ToShortDateString() ?? string.Empty),
                                                                                new DynamicBoolConverterField<ts_DataActivity>("publishedPresale", a => a.PublishVK),
                                                                                new DynamicConverterField<ts_DataActivity>("publishWebStart", (data, s) => data.AuffDetails?.StartWeb?.ToShortDateString() ?? string.Empty),
                                                                                new DynamicBoolConverterField<ts_DataActivity>("publishWeb", a => a.PublishWeb),
                                                                                new DynamicConverterField<ts_DataActivity>("preSaleState", (data, s) => data.AuffDetails?.SaleState?.Name ?? string.Empty){Obsolete=new System.ObsoleteAttribute("neuen Subconverter mit specialstate.name verwenden")},
                                                                                new DynamicConverterField<ts_DataActivity>("priceGroupSpecial", (data, s) => data.AuffDetails?.SpecialFreePrice ?? string.Empty),
                                                                                new DynamicConverterField<ts_DataActivity>("changeNote", (a, s) => a.AuffDetails?.PublicChangeNote ?? string.Empty),
                                                                                new DynamicConverterField<ts_DataActivity>("budgetNote", (a, s) => a.AuffDetails?.BudgetNote ?? string.Empty),
                                                                        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates a new instance of the <see cref="ActivityDetailsConverter"/> class.
        /// </summary>
        /// <param name="data">The data used in this converter.</param>
        /// <remarks>the instance has to be created after an Transaction is filled eg. after a report is loaded.</remarks>
        public ActivityDetailsConverter([CanBeNull] ts_DataActivity data)
            : base(data)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ActivityDetailsConverter"/> class.
        /// </summary>
        /// <param name="data">The data used in this converter.</param>
        /// <remarks>the instance has to be created after an Transaction is filled eg. after a report is loaded.</remarks>
        public ActivityDetailsConverter(IList<ts_DataActivity> data)
            : base(data)
        {
        }

        /// <summary>
        /// Prefix under which these field names are addressed.
        /// </summary>
        public override string FieldNamePrefix => "activityDetails";

        /// <summary>
        /// Returns the static table itself, so any change to it is seen by every instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
