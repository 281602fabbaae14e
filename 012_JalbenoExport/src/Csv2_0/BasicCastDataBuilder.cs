/*
 * Exports basic cast assignments as basiccasts.csv, one row per BasicCastsByRoleGroupPosition
 * record. Each row holds the role, up to four person ids taken by position from the record's
 * CastByPosition, the season, the group position as Sort, and a last modified date. GetMetaData
 * declares the same columns in the same order. It links the role, each person column and the
 * season to roles.csv, persons.csv and seasons.csv.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;

    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    
    public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>, ICsvMetaDataProvider
    {
        #region Constant declarations
        
        public const string FileName = "basiccasts.csv";

        #endregion

        /// <summary>
        /// RoleId dereferences Role with no null check, so every record needs a Role. The person
        /// and season columns instead use null-conditional access and yield null when the slot or
        /// season is missing. LastModifiedOn is computed by calling GetLastModified on the record
        /// rather than by reading a stored property.
        /// </summary>
        protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // CastByPosition is read at the fixed indexes 0 to 3, so it must have at least four
            // slots, and an empty slot gives a null id. For example, slots holding the persons
            // with ids 7, null, 9 and null produce PersonId1 = 7, PersonId2 = null, PersonId3 = 9
            // and PersonId4 = null.
            return new[]
            {
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("RoleId", data => data.Role.RoleId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", data => data.CastByPosition[0]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", data => data.CastByPosition[1]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", data => data.CastByPosition[2]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", data => data.CastByPosition[3]?.PersonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("SeasonId", data => data.Season?.SeasonId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("Sort", data => data.GroupPosition),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.GetLastModified()))
            };
        }

        /// <summary>
        /// Columns are declared in the same order as the selectors in InitializeFunctions: RoleId,
        /// PersonId1 to PersonId4, SeasonId, Sort and LastModifiedOn.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized name comes from ts_DataBasicCast_C, while every column's
            // localized name comes from properties of BasicCastsByRoleGroupPosition.
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBasicCast_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // Localized names for the id columns are taken from the object properties
                        // Role, Person1 to Person4 and Season rather than from id properties. The
                        // Sort column's name likewise comes from GroupPosition.
                        Name = "RoleId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Role, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "roles.csv",
                                Column = "RoleId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId1",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person1, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                // All four person columns point at the same PersonId column of
                                // persons.csv, so one row may reference up to four persons.
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId2",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person2, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId3",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person3, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PersonId4",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Person4, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "persons.csv",
                                Column = "PersonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "SeasonId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.Season, cultures),
                        Relations = new CsvRelation[]
                        {
                            new CsvRelation
                            {
                                // SeasonId is null in the data when Season is missing, although
                                // the column is declared Int like the other id columns.
                                CsvFile = "seasons.csv",
                                Column = "SeasonId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<BasicCastsByRoleGroupPosition>(a => a.GroupPosition, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                },
            };
        }
    }
}
