/*
 * Presents one custom resource field value as display text and, when the stored value is a date,
 * as a short-date string. Its field type is routed to a ResourceFieldTypeConverter under the
 * "fieldType." prefix. Both tables are static and matched ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ResourceFieldDataConverter : ConverterBase<IResourceFieldData>
    {
        #region Fields

        /// <summary>
        /// dateValue converts DataValue with "as", so any value that is not a boxed DateTime
        /// becomes null instead of throwing. The format "d" is the .NET short-date pattern.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup =
            new List<IConverterField>
                {
                    new DynamicStringConverterField<IResourceFieldData>("value", "", data => data.DisplayText),
                    new DynamicDateTimeConverterField<IResourceFieldData>("dateValue", "",
                        data => data.DataValue as DateTime?,
                        "d")
                }
                .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, Func<IResourceFieldData, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<IResourceFieldData, IConverter>>(
                StringComparer.OrdinalIgnoreCase)
            {
                ["fieldType."] = GetCategoryConverter
            };

        /// <summary>
        /// Unlike the relation factories in the resource converters, this one uses no
        /// EmptyConverter. A non-null field datum always yields a ResourceFieldTypeConverter, even
        /// when its ResourceFieldType is null.
        /// </summary>
        private static IConverter GetCategoryConverter(IResourceFieldData arg)
        {
            if (arg == null)
            {
                return new ResourceFieldTypeConverter((ts_DataResourceFieldType)null);
            }

            return new ResourceFieldTypeConverter(arg.ResourceFieldType);
        }

        #endregion

        #region Constructor


        /// <summary>
        /// The three overloads forward a single value, a list or a sequence unchanged to the base.
        /// </summary>
        public ResourceFieldDataConverter([CanBeNull] IResourceFieldData data) : base(data)
        {
        }

        public ResourceFieldDataConverter([CanBeNull] IList<IResourceFieldData> data) : base(data)
        {
        }

        public ResourceFieldDataConverter([CanBeNull] IEnumerable<IResourceFieldData> data) : base(data)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix => "FieldData.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<IResourceFieldData, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
