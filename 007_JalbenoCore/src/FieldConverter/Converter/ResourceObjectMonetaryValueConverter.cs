/*
 * Maps template field names to one valuation record of a resource object (its amount, start date
 * and valuation text) through a static table the converter base searches after removing the
 * "ResourceObjectMonetaryValue." prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Template fields for one monetary value (valuation) of a resource object.
    /// </summary>
    public class ResourceObjectMonetaryValueConverter : ConverterBase<ts_DataResourceObjectMonetaryValue>
    {
        /// <summary>
        /// Shared by all instances and keyed case-insensitively; the amount becomes a nullable
        /// double and is formatted with "N2", two decimals with group separators.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicNumberConverterField<ts_DataResourceObjectMonetaryValue>("value", Resources.ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_value_Description, v => (double?)v.MonetaryValue, "N2"),
            new DynamicDateTimeConverterField<ts_DataResourceObjectMonetaryValue>("validFromDate", Resources.ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_ValidFromDate_Description, v => v.ValidFrom),
            new DynamicStringConverterField<ts_DataResourceObjectMonetaryValue>("valuation", Resources.ResourceObjectMonetaryValueConverter_ResourceObjectMonetaryValueConverter_Valuation_Description, v => v.Valuation),
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A single record, a list or a sequence may be given, each possibly null; all three hand
        /// the data to the base unchanged.
        /// </summary>
        public ResourceObjectMonetaryValueConverter([CanBeNull] ts_DataResourceObjectMonetaryValue data) : base(data) { }

        public ResourceObjectMonetaryValueConverter([CanBeNull] IList<ts_DataResourceObjectMonetaryValue> data) : base(data) { }

        public ResourceObjectMonetaryValueConverter([CanBeNull] IEnumerable<ts_DataResourceObjectMonetaryValue> data) : base(data) { }

        public override string FieldNamePrefix => "ResourceObjectMonetaryValue.";

        /// <summary>
        /// The same static table for every instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
