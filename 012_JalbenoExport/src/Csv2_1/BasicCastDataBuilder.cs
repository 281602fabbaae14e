/*
 * Describes and produces basiccasts.csv, where each row gives a role, up to four cast persons by
 * position, a season and a sort value. The rows are built from BasicCastsByRoleGroupPosition
 * objects: InitializeFunctions reads the role, the first four entries of CastByPosition, the
 * season and GroupPosition. GetMetaData declares matching Int columns linked to roles.csv,
 * persons.csv and seasons.csv. The file's localized names come from the ts_DataBasicCast_C type,
 * even though the rows are built from a different type.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System.Globalization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export.Csv2_1
{
    public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>, ICsvMetaDataProvider
    {
        public const string FileName = "basiccasts.csv";

        /// <summary>
        /// CastByPosition is indexed directly at 0 through 3, with no bounds check here. An entry
        /// that is null gives a null PersonId cell through ?. instead of an exception. For example,
        /// a role cast with two persons, CastByPosition = [p1, p2, null, null], gives PersonId1 and
        /// PersonId2 with ids and PersonId3 and PersonId4 null.
        /// </summary>
        protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // Role is dereferenced without ?., so every record needs a Role, while a missing
            // Season only gives a null SeasonId. LastModifiedOn comes from the GetLastModified()
            // method, not from a LastModified property as in the other builders, and GroupPosition
            // fills the Sort column.
            return new[] {
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("RoleId", data=>data.Role.RoleId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", data=>data.CastByPosition[0]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", data=>data.CastByPosition[1]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", data=>data.CastByPosition[2]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", data=>data.CastByPosition[3]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("SeasonId", data=>data.Season?.SeasonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("Sort", data=>data.GroupPosition),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn", data=>ExportHelper.GetInvariantLongDate(data.GetLastModified())),
            };
        }


        /// <summary>
        /// The person column labels come from the Person1 to Person4 properties, while the cell
        /// values above come from CastByPosition. The labels and the values are therefore read from
        /// different members.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBasicCast_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // RoleId, the four person columns and SeasonId each relate to the key
                        // column of roles.csv, persons.csv or seasons.csv. Sort has no relation.
                        // All the header strings here repeat those used in InitializeFunctions.
                        Name = "RoleId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Role,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "roles.csv", Column = "RoleId" } }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId1",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Person1,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" } }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId2",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Person2,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" } }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId3",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Person3,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" } }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId4",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Person4,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" } }
                    },
                    new CsvColumn
                    {
                        Name = "SeasonId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.Season,cultures),
                        Relations =  new [] { new CsvRelation { CsvFile = "seasons.csv", Column = "SeasonId" } }
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a=>a.GroupPosition,cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
