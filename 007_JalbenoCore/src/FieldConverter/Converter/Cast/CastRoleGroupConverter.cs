/*
 * Exposes a cast role group to the field converter framework under the prefix "group.". The group
 * contributes no fields of its own. Its values come from a production converter bound to the
 * role's production and the group's period, a role converter for the group's role, and a child
 * converter for the group's cast. The static tables are built once and shared, while the child
 * converter reads the instance's CurrentItem when invoked. Constructors accept a single group, a
 * list or any sequence, and pass each of them to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter.Cast
{
    /// <summary>
    /// Converts <see cref="CastRoleGroup"/> to Fieldconverter-data
    /// </summary>
    public class CastRoleGroupConverter : ConverterBase<CastRoleGroup>
    {
        /// <summary>
        /// Field for Group
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary;

        /// <summary>
        /// SubConverter for Group
        /// </summary>
        private static readonly Dictionary<string, Func<CastRoleGroup, IConverter>> SubConverterDictionary;

        static CastRoleGroupConverter()
        {
            // Converting an empty array yields an empty, case-insensitive table, so no field name
            // matches on the group itself.
            var dictionary = new IConverterField[0].ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            ConverterFieldDictionary = dictionary;
            // Both prefixes map to the static methods below, which receive the group to convert at
            // call time; the prefixes are matched regardless of case.
            SubConverterDictionary = new Dictionary<string, Func<CastRoleGroup, IConverter>>(
                StringComparer.OrdinalIgnoreCase)
                                     {
                                         { "production.", GetProductionConverter },
                                         { "role.", GetRoleConverter }
                                     };
        }

        /// <summary>
        /// Without any group, the production converter gets null data together with BaseDatePeriod
        /// from ts_DateTime as its period.
        /// </summary>
        private static IConverter GetProductionConverter(CastRoleGroup group)
        {
            // A non-null group whose Role is null gives a production converter over null data,
            // keeping the group's own period.
            return group == null
                       ? new ProductionConverter((ts_DataProduction)null, Framework.Tools.ts_DateTime.BaseDatePeriod)
                       : new ProductionConverter(group.Role?.Production, group.Period);
        }

        /// <summary>
        /// A null group and a group whose Role is null both end in a RoleConverter over null data;
        /// only the path to that null differs.
        /// </summary>
        private static IConverter GetRoleConverter(CastRoleGroup group)
        {
            return group == null
                       ? new RoleConverter((ts_DataRole)null)
                       : new RoleConverter(group.Role);
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="data">Group</param>
        public CastRoleGroupConverter(CastRoleGroup data) : base(data)
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="data">Groups</param>
        public CastRoleGroupConverter([CanBeNull] IList<CastRoleGroup> data) : base(data)
        {
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="data">Groups</param>
        public CastRoleGroupConverter([CanBeNull] IEnumerable<CastRoleGroup> data) : base(data)
        {
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "group.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => ConverterFieldDictionary;

        /// <inheritdoc />
        public override Dictionary<string, Func<CastRoleGroup, IConverter>> SubConverter => SubConverterDictionary;

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // A new table is built on each call. Its lambda reads CurrentItem when run, giving a
            // cast converter over null data if there is no current item and over that item's Cast
            // otherwise.
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
                   {
                       { "cast", () => CurrentItem == null ? new CastConverter((ts_DataCast)null) : new CastConverter(CurrentItem.Cast) }
                   };
        }
    }
}
