/*
 * Exposes a resource field type's code, name, note and group name as string fields under its
 * prefix. It declares only a field table and no sub-converter table, so it adds no routes to
 * related objects.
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
    public class ResourceFieldTypeConverter : ConverterBase<ts_DataResourceFieldType>
    {
        #region Fields

        /// <summary>
        /// Every entry has an empty description. Keys are matched ignoring case, so "GroupName" and
        /// "groupname" find the same field, and a second entry differing only in case would make
        /// ToDictionary throw during type initialization.
        /// </summary>
        private static Dictionary<string, IConverterField> FieldsLookup =
            new List<IConverterField>
                {
                    new DynamicStringConverterField<ts_DataResourceFieldType>("code", "",
                        data => data.Code),
                    new DynamicStringConverterField<ts_DataResourceFieldType>("name", "",
                        data => data.Name),
                    new DynamicStringConverterField<ts_DataResourceFieldType>("note", "",
                        data => data.Note),
                    new DynamicStringConverterField<ts_DataResourceFieldType>("groupname", "",
                        data => data.GroupName),
                }
                .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructor

        /// <summary>
        /// Reached through the "fieldType." route of ResourceFieldDataConverter, which may pass
        /// null here.
        /// </summary>
        public ResourceFieldTypeConverter([CanBeNull] ts_DataResourceFieldType data) : base(data)
        {
        }

        public ResourceFieldTypeConverter([CanBeNull] IList<ts_DataResourceFieldType> data) : base(data)
        {
        }

        public ResourceFieldTypeConverter([CanBeNull] IEnumerable<ts_DataResourceFieldType> data) : base(data)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix => "RessourceFieldType.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        #endregion
    }
}
