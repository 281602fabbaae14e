/*
 * Provides press-text fields for an activity under the prefix "presstext": a Composer field, short
 * texts K1 to K5 and long texts L1 to L7. Every value is looked up on the activity first and falls
 * back to the activity's production, so an activity-level entry overrides the production's. The
 * coded fields go through GetActivityOrProductionText. Composer goes through
 * GetKnownActivityOrProductionText, which maps a known field enum onto production properties. The
 * field table is static and shared by all instances.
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

namespace Jalbeno.Core.FieldConverter
{
    public class ActivityPresstextConverter : ConverterBase<ts_DataActivity>
    {
        /// <summary>
        /// The field name is also the code passed to GetFieldData, so renaming a field changes
        /// which stored text is read. Descriptions come from resources, and names are matched
        /// case-insensitively.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
                                                                                   {
                                                                                           new DynamicConverterField<ts_DataActivity>("Composer", (data, s) => GetKnownActivityOrProductionText(data, ts_DataProductionFieldTypes.KnownFields.Creator)),
                                                                                           new DynamicConverterField<ts_DataActivity>("K1", Resources.ActivityPresstextConverter_ShortText1Description, (data, s) => GetActivityOrProductionText(data, "K1")),
                                                                                           new DynamicConverterField<ts_DataActivity>("K2", Resources.ActivityPresstextConverter_ShortText2Description, (data, s) => GetActivityOrProductionText(data, "K2")),
                                                                                           new DynamicConverterField<ts_DataActivity>("K3", Resources.ActivityPresstextConverter_ShortText3Description, (data, s) => GetActivityOrProductionText(data, "K3")),
                                                                                           new DynamicConverterField<ts_DataActivity>("K4", Resources.ActivityPresstextConverter_ShortText4Description, (data, s) => GetActivityOrProductionText(data, "K4")),
                                                                                           new DynamicConverterField<ts_DataActivity>("K5", Resources.ActivityPresstextConverter_ShortText5Description, (data, s) => GetActivityOrProductionText(data, "K5")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L1", Resources.ActivityPresstextConverter_LongText1Description, (data, s) => GetActivityOrProductionText(data, "L1")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L2", Resources.ActivityPresstextConverter_LongText2Description, (data, s) => GetActivityOrProductionText(data, "L2")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L3", Resources.ActivityPresstextConverter_LongText3Description, (data, s) => GetActivityOrProductionText(data, "L3")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L4", Resources.ActivityPresstextConverter_LongText4Description, (data, s) => GetActivityOrProductionText(data, "L4")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L5", Resources.ActivityPresstextConverter_LongText5Description, (data, s) => GetActivityOrProductionText(data, "L5")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L6", Resources.ActivityPresstextConverter_LongText6Description, (data, s) => GetActivityOrProductionText(data, "L6")),
                                                                                           new DynamicConverterField<ts_DataActivity>("L7", Resources.ActivityPresstextConverter_LongText7Description, (data, s) => GetActivityOrProductionText(data, "L7")),
                                                                                   }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Null-coalescing means only a null from the activity falls through. An empty string
        /// stored on the activity wins over the production's text. When the activity has no value,
        /// Production must be non-null.
        /// </summary>
        private static string GetActivityOrProductionText(ts_DataActivity activity, string code)
        {
            return activity.GetFieldData(code) ?? activity.Production.GetFieldData(code);
        }

        /// <summary>
        /// The activity's known-field value is preferred, and the production's property is read
        /// only when that value is null. The field table uses this only for Creator.
        /// </summary>
        private static string GetKnownActivityOrProductionText(ts_DataActivity activity, ts_DataProductionFieldTypes.KnownFields field)
        {
            return activity.GetKnownFieldData(field) ?? GetKnownFieldData(activity, field);
        }

        /// <summary>
        /// Maps each known field enum value to the matching production property.
        /// </summary>
        private static string GetKnownFieldData(ts_DataActivity activity, ts_DataProductionFieldTypes.KnownFields knownField)
        {
            switch(knownField)
            {
                case ts_DataProductionFieldTypes.KnownFields.Originaltitle:
                    return activity.Production.Originaltitle;
                case ts_DataProductionFieldTypes.KnownFields.Creator:
                    return activity.Production.Creator;
                // Always yields false.ToString(), that is "False", whatever the production holds.
                case ts_DataProductionFieldTypes.KnownFields.Gratis:
                    return false.ToString();
                // Uses the default ToString of the value, so the text follows the runtime's
                // formatting rather than a fixed pattern.
                case ts_DataProductionFieldTypes.KnownFields.PublicStartTime:
                    return activity.Production.PublicStartTime.ToString();
                case ts_DataProductionFieldTypes.KnownFields.PublicEndTime:
                    return activity.Production.PublicEndTime.ToString();
                case ts_DataProductionFieldTypes.KnownFields.TextInsteadOfEndTime:
                    return activity.Production.TextInsteadOfEndTime;
                default:
                    // Any enum value without a case throws, so a new known field must be added
                    // here before it is used.
                    throw new ArgumentOutOfRangeException("knownField", knownField, null);
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ActivityPresstextConverter"/> class.
        /// </summary>
        /// <param name="data">The data used in this converter.</param>
        /// <remarks>the instance has to be created after an Transaction is filled eg. after a report is loaded.</remarks>
        public ActivityPresstextConverter([CanBeNull] ts_DataActivity data)
            : base(data)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ActivityPresstextConverter"/> class.
        /// </summary>
        /// <param name="data">The data used in this converter.</param>
        /// <remarks>the instance has to be created after an Transaction is filled eg. after a report is loaded.</remarks>
        public ActivityPresstextConverter(IList<ts_DataActivity> data)
            : base(data)
        {
        }

        /// <summary>
        /// Prefix under which these field names are addressed.
        /// </summary>
        public override string FieldNamePrefix => "presstext";

        /// <summary>
        /// Returns the shared static table.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
