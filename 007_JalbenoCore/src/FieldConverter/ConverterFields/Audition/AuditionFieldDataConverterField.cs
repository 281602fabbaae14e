/*
 * Turns an audition's field data into text for a template field. GetValue picks the wanted field
 * types from the global data cache in one of two ways: by primary key ids from an
 * AuditionFieldDataConverterFieldSetting, or by codes from the Item of a FieldConverterParameters.
 * It keeps only the matching fields, sorts them by their type's group name and renders them
 * through an AuditionFieldDataConverter via ConverterTools. SettingsType and WordSettingsType tell
 * callers which setting classes belong to this field.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Audition
{
    public class AuditionFieldDataConverterField : ConverterFieldBase<ts_DataAudition>
    {
        /// <summary>
        /// The parameterless constructor uses "Fields" as the field name.
        /// </summary>
        public AuditionFieldDataConverterField()
            : this("Fields")
        {
        }

        public AuditionFieldDataConverterField(string name)
        {
            m_name = name;
        }

        private readonly string m_name;

        public override string Name
        {
            get { return m_name; }
        }

        public override System.Type SettingsType
        {
            get { return typeof (AuditionFieldDataConverterFieldSetting); }
        }

        public override System.Type WordSettingsType
        {
            get { return typeof (AuditionFieldDataWordConverterFieldSetting); }
        }

        public override string GetValue(ts_DataAudition data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Returns empty text for null data and for a parameter of any other type, so no
            // converter is built in those cases.
            if (data == null) return string.Empty;
            HashSet<ts_DataAuditionFieldType> fieldTypes;
            if (parameter is AuditionFieldDataConverterFieldSetting converterFieldSettings)
            {
                fieldTypes = GetFieldTypes(converterFieldSettings);
            }
            else if (parameter is FieldConverterParameters fieldConverterParameters)
            {
                fieldTypes = GetFieldTypes(fieldConverterParameters);
            }
            else
            {
                return string.Empty;
            }

            List<IAuditionFieldData> fields;
            // A null or empty type set means no filter, and every field of the audition is used.
            // Example: ids that resolve to types A and B keep only the fields whose
            // AuditionFieldType is A or B.
            if (fieldTypes == null || fieldTypes.Count == 0)
            {
                fields = data.AuditionFields.Cast<IAuditionFieldData>().ToList();
            }
            else
            {
                fields = data.AuditionFields.Cast<IAuditionFieldData>().Where(d => fieldTypes.Contains(d.AuditionFieldType)).ToList();
            }

            // Fields are sorted by group name before conversion. Because OrderBy is stable, fields
            // in the same group keep their original order.
            AuditionFieldDataConverter converter = new AuditionFieldDataConverter(fields.OrderBy(e => e.AuditionFieldType.GroupName));
            // Without list settings, one content line is created that prints the Value path as
            // [TextValue]. It is written back onto the parameter itself, so later calls with the
            // same parameter reuse it.
            if (parameter.ListSettings == null)
            {
                var itemList = new List<ConverterFieldContentSetting>
                {
                    new ConverterFieldContentSetting
                    {
                        Order = 0,
                        OutputFormat = "[TextValue]",
                        OutputPath = "Value"
                    }
                };
                parameter.ListSettings = itemList;
            }

            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        [CanBeNull]
        private HashSet<ts_DataAuditionFieldType> GetFieldTypes(FieldConverterParameters fieldConverterParameters)
        {
            // Passes Item and a predicate that matches a type's Code against the codes with
            // EqualsAnyIC. A null lookup result becomes null, which GetValue treats as no filter.
            var fieldTypes = Jalbeno.DataClasses.Global.ts_evt.DataCache.GetDataByNames<ts_DataAuditionFieldType_C, ts_DataAuditionFieldType>(fieldConverterParameters.Item, (category, codes) => category.Code.EqualsAnyIC(codes));
            return fieldTypes == null
                       ? null
                       : fieldTypes.ToHashSet();
        }

        private HashSet<ts_DataAuditionFieldType> GetFieldTypes(AuditionFieldDataConverterFieldSetting converterFieldSettings)
        {
            // Resolves AuditionFieldTypeIds from the inner settings through the data cache by
            // primary key. The result is a set, so GetValue can check each field with Contains.
            var items = converterFieldSettings.XmlSetting.AuditionFieldTypeIds;
            var result = Jalbeno.DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataAuditionFieldType_C, ts_DataAuditionFieldType>(items).ToHashSet();
            return result;
        }

        public override string Description => string.Empty;
    }
}
