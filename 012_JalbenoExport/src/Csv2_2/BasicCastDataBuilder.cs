/*
 * Exports basic cast assignments to basiccasts.csv, one row per BasicCastsByRoleGroupPosition.
 * Each row carries a role, up to four cast positions, an optional season and a group position used
 * as the sort value. InitializeFunctions flattens the CastByPosition list into four fixed columns,
 * PersonId1 to PersonId4, each reading one index. GetMetaData takes those columns' captions from
 * the Person1 to Person4 properties and links every id column to the file holding that entity. The
 * modification date comes from the record's GetLastModified method rather than a stored property,
 * then goes through GetInvariantLongDateTime.
 */
using System.Globalization;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Builds results for <seealso cref="BasicCastsByRoleGroupPosition"/>.
    /// </summary>
    public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file to be used to store export results.
        /// </summary>
        public const string FileName = "basiccasts.csv";

        /// <inheritdoc />
        protected override System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // Each person column reads a fixed index of CastByPosition, and the ?. makes an empty
            // (null) position yield a null id instead of throwing. For example, a role cast only
            // in positions 1 and 3 gives ids in PersonId1 and PersonId3 and nulls in PersonId2 and
            // PersonId4. SeasonId works the same way and is null when no season is set. Sort is
            // GroupPosition unchanged.
            return new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>[]
            {
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("RoleId", (data) => data.Role.RoleId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", (data) => data.CastByPosition[0]?.PersonId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", (data) => data.CastByPosition[1]?.PersonId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", (data) => data.CastByPosition[2]?.PersonId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", (data) => data.CastByPosition[3]?.PersonId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("SeasonId", (data) => data.Season?.SeasonId),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("Sort", (data) => data.GroupPosition),
                new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDateTime(data.GetLastModified()))
            };
        }

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
#pragma warning disable format
            return new CsvFile()
            {
                Name            = BasicCastDataBuilder.FileName,
                LocalizedNames  = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBasicCast_C), cultures),

                // define columns
                Columns = new CsvColumn[]
                {
                    new CsvColumn()
                    {
                        // The value of this column is Role.RoleId, but its captions come from the
                        // Role property as a whole.
                        Name = "RoleId",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Role, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                CsvFile = "roles.csv",
                                Column = "RoleId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "PersonId1",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person1, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // All four person columns relate to the same PersonId column of
                                // persons.csv, so each cast position is resolved against that one
                                // file on its own.
                                CsvFile = "persons.csv",
                                Column  = "PersonId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "PersonId2",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person2, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                CsvFile = "persons.csv",
                                Column  = "PersonId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "PersonId3",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person3, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                CsvFile = "persons.csv",
                                Column  = "PersonId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "PersonId4",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person4, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "SeasonId",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Season, cultures),
                        Relations       = new CsvRelation[]
                        {
                            new CsvRelation()
                            {
                                // SeasonId relates to seasons.csv and can hold null for rows
                                // without a season. The Sort column after it has no relation,
                                // because it holds a position number rather than an id.
                                CsvFile = "seasons.csv",
                                Column = "SeasonId"
                            }
                        }
                    },
                    new CsvColumn()
                    {
                        Name = "Sort",

                        DataType        = CsvDataType.Int,
                        LocalizedNames  = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.GroupPosition, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                },
            };
#pragma warning restore format
        }
    }
}
