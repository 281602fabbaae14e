/*
 * Exposes role type records (ts_DataRoleType) as four fields under the "leadingteam." prefix:
 * name, short name, English name and the collective flag. The field table is static, built once by
 * the static constructor and shared by every instance whatever data it holds. The single, list and
 * enumerable constructors only hand their data to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Converter für HierarchieSichtbarkeiten.
    /// </summary>
    public class LeadingsteamConverter : ConverterBase<ts_DataRoleType>
    {
        /// <summary>
        /// Keys ignore case, so "shortname" or "SHORTNAME" both find the shortName field.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields;

        /// <inheritdoc />
        public LeadingsteamConverter(ts_DataRoleType data) : base(data)
        {
        }

        /// <inheritdoc />
        public LeadingsteamConverter(IList<ts_DataRoleType> data) : base(data)
        {
        }

        /// <inheritdoc />
        public LeadingsteamConverter(IEnumerable<ts_DataRoleType> data) : base(data)
        {
        }

        /// <inheritdoc />
        static LeadingsteamConverter()
        {
            // The text lambdas ignore their settings argument and read the property straight off
            // the record. The englishName field has an empty description. If two fields shared a
            // name ignoring case, ToDictionary would throw while the type is being initialized.
            m_fields = new List<IConverterField>
            {
                new DynamicConverterField<ts_DataRoleType>(
                    "name",
                    Resources.LeadingsteamConverter_LeadingsteamConverter_NameDesc,
                    (data, settings) => data.Name),
                new DynamicConverterField<ts_DataRoleType>(
                    "shortName",
                    Resources.LeadingsteamConverter_LeadingsteamConverter_ShortNameDesc,
                    (data, settings) => data.ShortName),
                new DynamicConverterField<ts_DataRoleType>(
                    "englishName",
                    "",
                    (data, settings) => data.NameEN),
                new DynamicBoolConverterField<ts_DataRoleType>("isCollective", data => data.IsCollective)
            }
            .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }


        /// <inheritdoc />
        public override string FieldNamePrefix => "leadingteam.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
