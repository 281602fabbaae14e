/*
 * Turns a BasicCastsByRoleGroupPosition, which is a role group position holding up to four
 * positional casts, into template fields under the "basiccast." prefix. It has two static tables.
 * One maps plain field names to values read from the record. The other maps prefixes such as
 * "person2." or "basicCast3." to factories that build a ContactConverter or RolePersonConverter
 * for one cast slot. Index N in CastByPosition backs person(N+1), basicCast(N+1) and
 * periodText(N+1). Null records and null slots still produce a converter, but one with null data.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using System;
using Jalbeno.Core.DataModel;

namespace Jalbeno.Core.FieldConverter
{
    public class BasicCastConverter : ConverterBase<BasicCastsByRoleGroupPosition>
    {
        /// <summary>
        /// This is the shared field table. It is filled once in the static constructor, and its
        /// keys are case-insensitive.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookup;
        /// <summary>
        /// Maps a sub-field prefix to a factory that turns the parent record into a nested
        /// converter.
        /// </summary>
        private static readonly Dictionary<string, Func<BasicCastsByRoleGroupPosition, IConverter>> SubConverterLookup;


        public override string FieldNamePrefix => "basiccast.";

        public BasicCastConverter([CanBeNull] BasicCastsByRoleGroupPosition data) : base(data)
        {
        }

        public BasicCastConverter([CanBeNull] IList<BasicCastsByRoleGroupPosition> data) : base(data)
        {
        }

        public BasicCastConverter([CanBeNull] IEnumerable<BasicCastsByRoleGroupPosition> data) : base(data)
        {
        }

        static BasicCastConverter()
        {
            // Each factory guards against a null parent record. The person entries also guard
            // against an empty slot through ?.Person, so the ContactConverter receives null
            // instead of throwing.
            SubConverterLookup = new Dictionary<string, Func<BasicCastsByRoleGroupPosition, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "person1.", cast => cast == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(cast.CastByPosition[0]?.Person) },
                { "person2.", cast => cast == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(cast.CastByPosition[1]?.Person) },
                { "person3.", cast => cast == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(cast.CastByPosition[2]?.Person) },
                { "person4.", cast => cast == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(cast.CastByPosition[3]?.Person) },
                { "basicCast1.", cast => cast == null ? new RolePersonConverter((RolePersonConverterData)null) : GetRolePersonConverterData(cast.CastByPosition[0]) },
                { "basicCast2.", cast => cast == null ? new RolePersonConverter((RolePersonConverterData)null) : GetRolePersonConverterData(cast.CastByPosition[1]) },
                { "basicCast3.", cast => cast == null ? new RolePersonConverter((RolePersonConverterData)null) : GetRolePersonConverterData(cast.CastByPosition[2]) },
                { "basicCast4.", cast => cast == null ? new RolePersonConverter((RolePersonConverterData)null) : GetRolePersonConverterData(cast.CastByPosition[3]) },
            };

              // "Sort" formats GroupPosition with the format "0". "Persons" wraps every CastList
              // person in a tuple whose second item is null, and its filter accepts every entry.
              // "hasPersons" is true only when CastList has at least one entry.
              FieldLookup = new List<IConverterField>
                {
                    new DynamicNumberConverterField<BasicCastsByRoleGroupPosition>("Sort", c => c.GroupPosition, "0"),
                    new DynamicConverterField<BasicCastsByRoleGroupPosition>("periodText1", (a, b) => PeriodToString(a.Season, a.CastByPosition[0])),
                    new DynamicConverterField<BasicCastsByRoleGroupPosition>("periodText2", (a, b) => PeriodToString(a.Season, a.CastByPosition[1])),
                    new DynamicConverterField<BasicCastsByRoleGroupPosition>("periodText3", (a, b) => PeriodToString(a.Season, a.CastByPosition[2])),
                    new DynamicConverterField<BasicCastsByRoleGroupPosition>("periodText4", (a, b) => PeriodToString(a.Season, a.CastByPosition[3])),
                    new DynamicListConverterField<BasicCastsByRoleGroupPosition, Tuple<ts_DataPerson, ZusatzDatenBrief>, ContactConverter>(
                        "Persons",
                        c => c.CastList.Select( p => new Tuple<ts_DataPerson, ZusatzDatenBrief>( p.Person, null )),
                        (c,t) => new ContactConverter(t.ToList()),
                        (t,strings) => true),
                    new DynamicBoolConverterField<BasicCastsByRoleGroupPosition>("hasPersons", c => c.CastList.Any()),
                }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Turns one cast slot into a RolePersonConverter. An empty slot yields a converter with
        /// null data rather than a null converter, so callers can always go on to resolve
        /// sub-fields.
        /// </summary>
        private static RolePersonConverter GetRolePersonConverterData(ts_DataBasicCast bc)
        {
            if (bc == null)
            {
                return new RolePersonConverter((RolePersonConverterData)null);
            }
            else
            {
                return new RolePersonConverter(new RolePersonConverterData { BasicCast = bc });
            }
        }

        /// <summary>
        /// Returns an empty string when either the season or the cast is missing. Otherwise it asks
        /// the cast for its period text within the season, using the "d" format and false for the
        /// final flag.
        /// </summary>
        private static string PeriodToString([CanBeNull] ts_DataSeason season, [CanBeNull] ts_DataBasicCast bc)
        {
            if (season == null || bc == null)
            {
                return string.Empty;
            }
            return bc.GetSpecialPeriodText(season, "d", false);
        }

        /// <summary>
        /// Hands out the shared static table.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldLookup;

        /// <summary>
        /// Resolves prefixed names such as "person1.name" through the prefix table before plain
        /// fields are consulted.
        /// </summary>
        public override Dictionary<string, Func<BasicCastsByRoleGroupPosition, IConverter>> SubConverter => SubConverterLookup;
    }
}
