/*
 * Maps template field names to values of one insurance record of a resource object; the converter
 * base resolves names under the "ResourceObjectInsurance." prefix against the static table.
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
    /// Template fields for one insurance of a resource object (duty or private insurance).
    /// </summary>
    public class ResourceObjectInsuranceConverter : ConverterBase<ts_DataResourceObjectInsurance>
    {
        /// <summary>
        /// Built once and shared by all instances; keys ignore case, so "START" finds "start", and
        /// ToDictionary would throw at type initialization if two fields shared a name.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicDateTimeConverterField<ts_DataResourceObjectInsurance>("start", Resources.ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_Start_Description, i => i.Start),
            new DynamicDateTimeConverterField<ts_DataResourceObjectInsurance>("end", Resources.ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_End_Description, i => i.End),
            new DynamicBoolConverterField<ts_DataResourceObjectInsurance>("isPrivate", Resources.ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_IsPrivate_Description, i => i.IsPrivateInsurance),
            // The insured object's current monetary value, empty when it has none.
            new DynamicNumberConverterField<ts_DataResourceObjectInsurance>("actualMonetaryValue", Resources.ResourceObjectInsuranceConverter_ResourceObjectInsuranceConverter_ActualMonetaryValue_Description,
                i => (double?)i.ResourceObject?.CurrentMonetaryValue?.MonetaryValue, "N2"),
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The three constructors pass a single record, a list or a sequence to the base, and any
        /// of them may be null.
        /// </summary>
        public ResourceObjectInsuranceConverter([CanBeNull] ts_DataResourceObjectInsurance data) : base(data) { }

        public ResourceObjectInsuranceConverter([CanBeNull] IList<ts_DataResourceObjectInsurance> data) : base(data) { }

        public ResourceObjectInsuranceConverter([CanBeNull] IEnumerable<ts_DataResourceObjectInsurance> data) : base(data) { }

        /// <summary>
        /// Field names in templates carry this prefix, e.g. "ResourceObjectInsurance.isPrivate".
        /// </summary>
        public override string FieldNamePrefix => "ResourceObjectInsurance.";

        /// <summary>
        /// Every instance returns the same static table, so it must not be changed at run time.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
