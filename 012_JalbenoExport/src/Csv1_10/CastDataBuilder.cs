/*
 * Exports cast entries, each linking an activity, a role and a person, as a CSV file with a sort
 * index and audit columns. On the data side, values are read from CastOrProductionTeamExportModel
 * through its nested Activity, Role and Person objects. The metadata side takes its localized
 * labels from the properties of ts_DataCast instead. The file has no identity column of its own;
 * each of its ID columns points into another file.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Published as the file Name in GetMetaData.
        /// </summary>
        public const String FileName = "casts.csv";

        /// <summary>
        /// Each ID accessor dereferences a nested object (Activity, Role or Person), so a record
        /// where any of these is null makes that lambda throw a NullReferenceException when it is
        /// called. Sort is filled from CastOrderIndex, and the two audit columns use the same
        /// conversions as the other builders.
        /// </summary>
        protected override Tuple<String, Func<CastOrProductionTeamExportModel, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>[]
            {
                new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>( "ActivityId", (data => data.Activity.ActivityId)),
                new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>( "RoleId", (data => data.Role.RoleId)),
                new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>( "PersId", (data => data.Person.PersonId)),
                new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>( "LastModifiedOn", (data => data.LastModified.GetInvariantLongDate())),
                new Tuple<String, Func<CastOrProductionTeamExportModel, Object>>( "LastModifiedBy", (data => data.UserModified.GetUserName())),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("Sort", (data => data.CastOrderIndex))
                
            };
        }

        /// <summary>
        /// Describes casts.csv for the given cultures. The file's own localized name is taken from
        /// the CastId property rather than from a type. DisplayFormat combines two columns written
        /// in brackets, RoleId and PersId.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[RoleId] [PersId]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>( c => c.CastId, cultures),
                Columns = new[]
                    {
                        new CsvColumn
                        {
                            // Three relation columns follow: ActivityId links to activities.csv,
                            // RoleId to roles.csv and PersId to persons.csv. The last one targets
                            // a column named PersonId, so its local and target column names
                            // differ.
                            Name = "ActivityId",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>( c => c.ActivityId, cultures),
                            Relations = new[]
                            {
                                new CsvRelation {CsvFile = "activities.csv", Column = "ActivityId"}
                            }
                        },
                        new CsvColumn
                        {
                            Name = "RoleId",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>( c => c.RoleId, cultures),
                            Relations = new[]
                            {
                                new CsvRelation { CsvFile = "roles.csv", Column = "RoleId" }
                            }
                        },
                        new CsvColumn
                        {
                            Name = "PersId",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>( c => c.PersonId, cultures),
                            Relations = new[]
                            {
                                new CsvRelation {CsvFile = "persons.csv", Column = "PersonId"}
                            }
                        },
                        new CsvColumn
                        {
                            Name = "Sort",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>( c => c.CastOrderIndex, cultures),
                        },
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                    }
            };
            return result;
        }
    }
}
