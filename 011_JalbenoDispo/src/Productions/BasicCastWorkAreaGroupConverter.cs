/*
 * Exposes a group of role and person entries, keyed by work area, to the field conversion system
 * under the prefix "workareacastgroup.". Its only own field, "persons", lists the non-null persons
 * of the group. Work area fields are handed to a sub-converter under "workarea.", which is built
 * from the group key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using ConverterFields = Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Dispo.Productions
{
    public class BasicCastWorkAreaGroupConverter : ConverterBase<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>>
    {
        /// <summary>
        /// Built once and shared by all instances; the ignore-case comparer lets "Persons" match
        /// "persons". Entries whose Person is null are left out of the list.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new ConverterFields.DynamicPersonlistConverterField<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>>(data => data.Where(d => d.Person != null).Select(d => d.Person), "persons", ""),
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The single-group, list and sequence overloads all pass their data straight to the base
        /// converter.
        /// </summary>
        public BasicCastWorkAreaGroupConverter(IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData> data)
            : base(data)
        {
        }

        public BasicCastWorkAreaGroupConverter([CanBeNull] IList<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>> data)
            : base(data)
        {
        }

        public BasicCastWorkAreaGroupConverter([CanBeNull] IEnumerable<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix { get { return "workareacastgroup."; } }
        public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }

        /// <summary>
        /// A null group still yields a WorkAreaConverter, one with a null work area. A group whose
        /// key is null yields an EmptyConverter instead.
        /// </summary>
        private IConverter GetWorkAreaConverter(IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData> data)
        {
            if (data == null)
                return new WorkAreaConverter((ts_DataWorkArea)null);

            return data.Key == null ? (IConverter)new EmptyConverter() : new WorkAreaConverter(data.Key);
        }

        public override Dictionary<string, System.Func<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>, IConverter>> SubConverter
        {
            get
            {
                // A new dictionary is built on each read of this property.
                return new Dictionary<string, System.Func<IGrouping<ts_DataWorkArea, ConverterFields.RolePersonConverterData>, IConverter>>
                {
                    {
                        "workarea.", GetWorkAreaConverter
                    },
                };
            }
        }
    }
}
