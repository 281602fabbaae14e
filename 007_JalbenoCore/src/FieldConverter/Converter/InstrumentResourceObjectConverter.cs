/*
 * Exposes an instrument resource object as named template fields under the prefix
 * "InstrumentResourceObject.". The field table is static and shared by every instance, and names
 * are matched ignoring case. The three constructors take one object, a list or any sequence, and
 * pass it unchanged to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class InstrumentResourceObjectConverter : ConverterBase<ts_DataInstrumentResourceObject>
    {
        /// <summary>
        /// Built once for the type. isAssured is true when either a duty or a private insurance is
        /// present, so an object with only a private insurance gives true. resourceValue keeps a
        /// null value as a null double? and formats it with "N2". Names that differ only by case
        /// would collide here, because the dictionary ignores case.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicBoolConverterField<ts_DataInstrumentResourceObject>("isAssured", Resources.ResourceObjectConverter_IsAssuredDescription, data => data.CurrentDutyInsurance != null || data.CurrentPrivateInsurance != null),
            new DynamicNumberConverterField<ts_DataInstrumentResourceObject>("resourceValue", Resources.ResourceObjectConverter_ResourceValueDescription, data => (double?)data.ResourceValue, "N2"),
            new DynamicConverterField<ts_DataInstrumentResourceObject>("purchasePrice", Resources.ResourceObjectConverter_ResourceValueDescription,
                (data, settings, dict) =>
                {
                    // A missing purchase price yields an empty string rather than a formatted
                    // zero.
                    if (!data.PurchasePrice.HasValue)
                        return string.Empty;
                    // "C" formats the amount as currency using the current culture.
                    return data.PurchasePrice.Value.ToString("C");
                }
            ),
            new DynamicConverterField<ts_DataInstrumentResourceObject>("valueEstimatedBy", Resources.ResourceObjectConverter_ValueEstimatedByDescription, (data, settings, dict) => data.ValueEstimatedBy),
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        public InstrumentResourceObjectConverter([CanBeNull] ts_DataInstrumentResourceObject data)
            : base(data)
        {
        }

        public InstrumentResourceObjectConverter([CanBeNull] IList<ts_DataInstrumentResourceObject> data)
            : base(data)
        {
        }

        public InstrumentResourceObjectConverter([CanBeNull] IEnumerable<ts_DataInstrumentResourceObject> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "InstrumentResourceObject."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }
    }
}
