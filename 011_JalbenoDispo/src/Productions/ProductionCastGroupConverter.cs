/*
 * Serializes a list of cast entries grouped by role. Each group exposes four person-list fields, a
 * "role." sub-converter for the group's key, and a "productioncast" child converter over the
 * group's entries. The season and locked-cast flag given to the constructor are passed on to both
 * the role and the cast converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Productions
{
    public class ProductionCastGroupConverter : ConverterBase<IGrouping<ts_DataRole, ProductionCast>>
    {
        /// <summary>
        /// Each field gathers, across all cast entries of the group, the person at one fixed index
        /// (0 to 3) and skips entries where that index is null. For example, "cast1" lists the
        /// first person of every entry for the role. The lookup ignores case and is shared by all
        /// instances.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
            {
                new DynamicPersonlistConverterField<IGrouping<ts_DataRole, ProductionCast>>(data => data.Where(d => d.GetPersonByIndex(0) != null).Select(d => d.GetPersonByIndex(0)), "cast1", string.Empty),
                new DynamicPersonlistConverterField<IGrouping<ts_DataRole, ProductionCast>>(data => data.Where(d => d.GetPersonByIndex(1) != null).Select(d => d.GetPersonByIndex(1)), "cast2", string.Empty),
                new DynamicPersonlistConverterField<IGrouping<ts_DataRole, ProductionCast>>(data => data.Where(d => d.GetPersonByIndex(2) != null).Select(d => d.GetPersonByIndex(2)), "cast3", string.Empty),
                new DynamicPersonlistConverterField<IGrouping<ts_DataRole, ProductionCast>>(data => data.Where(d => d.GetPersonByIndex(3) != null).Select(d => d.GetPersonByIndex(3)), "cast4", string.Empty),
            }.ToDictionary(
                f => f.Name,
                StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// There are three cases. A null group still yields a RoleConverter, with a null role and
        /// without the season or flag. A group whose role key is null yields an EmptyConverter.
        /// Otherwise the role converter gets this instance's season and locked-cast flag.
        /// </summary>
        private IConverter GetRoleConverter([CanBeNull] IGrouping<ts_DataRole, ProductionCast> data)
        {
            if (data == null)
            {
                return new RoleConverter((ts_DataRole)null);
            }
            if (data.Key == null)
            {
                return new EmptyConverter();
            }

            return new RoleConverter(data.Key)
            {
                OutputLockedCast = m_outputLockedCast,
                Season = m_season
            };
        }
        private readonly bool m_outputLockedCast;
        private readonly ts_DataSeason m_season;

        public ProductionCastGroupConverter(IList<IGrouping<ts_DataRole, ProductionCast>> productionCastGroup, ts_DataSeason season, bool outputLockedCast)
            : base(productionCastGroup)
        {
            m_outputLockedCast = outputLockedCast;
            m_season = season;
        }

        /// <summary>
        /// Prefix für den Elementname
        /// </summary>
        /// <value>The name of the element.</value>
        public override string FieldNamePrefix => "productioncastgroup.";

        /// <summary>
        /// Eigenschaften mit eigenstaendiger Serialisierung
        /// </summary>
        /// <value>The fields by name.</value>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// A new dictionary is built on each read, and the method group binds GetRoleConverter to
        /// this instance, so it uses this converter's season and flag.
        /// </summary>
        public override Dictionary<string, Func<IGrouping<ts_DataRole, ProductionCast>, IConverter>> SubConverter => new Dictionary<string, Func<IGrouping<ts_DataRole, ProductionCast>, IConverter>>
        {
            ["role."] = GetRoleConverter,
        };

        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // Without a current item, ProductionCastConverter receives a single null cast instead
            // of an empty list. Otherwise ToList copies the group's entries into a list first.
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["productioncast"] = () => CurrentItem != null
                    ? new ProductionCastConverter(CurrentItem.ToList(), m_season, m_outputLockedCast)
                    : new ProductionCastConverter((ProductionCast)null),
            };
        }
    }
}
