/*
 * Exposes a role category's name and points as fields, each carrying a description text from the
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class RoleCategoryConverter : ConverterBase<ts_DataRoleCategory>
    {
        public RoleCategoryConverter([CanBeNull] ts_DataRoleCategory data) : base(data)
        {
        }

        public override string FieldNamePrefix => "RoleCategory";

        /// <summary>
        /// Built once and shared by all instances. OrdinalIgnoreCase lets "points" find the Points
        /// field. The N2 format string gives two decimals, so 3 is shown as 3.00 where the culture
        /// uses a dot.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fieldLookup =
            new List<IConverterField>()
            {
                new DynamicConverterField<ts_DataRoleCategory>(
                    "Name",
                    Resources.RoleCategoryConverter_RoleCategoryConverter_NameDescription,
                    (data, setting) => data.Name),

                new DynamicNumberConverterField<ts_DataRoleCategory>(
                    "Points",
                    Resources.RoleCategoryConverter_RoleCategoryConverter_PointsDescription,
                    data => data.Points,
                    "N2"),
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        public override Dictionary<string, IConverterField> Fields => m_fieldLookup;
    }
}
