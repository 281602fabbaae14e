/*
 * Describes the casts CSV file, where each row links an activity, a role and a person and carries
 * a sort index and a modification date. InitializeFunctions pairs each column name with a function
 * that reads that value from a CastOrProductionTeamExportModel. GetMetaData describes the same
 * columns with data types, localized headers and relations to other CSV files. The two parts are
 * tied only by name strings such as "ActivityId" and "PersId".
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using csv2CsvFile = Jalbeno.Framework.Csv.MetaData.CsvFile;

namespace Jalbeno.Export.Csv2_1
{
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used as the Name of the file description; other files are likewise referred to by file
        /// name strings, as in the relations below.
        /// </summary>
        public const string FileName = "casts.csv";
        
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            // Each tuple holds a column name and a value selector. The selectors dereference
            // Activity, Role and Person directly, so a model with any of these null throws a
            // NullReferenceException when its row is built. LastModified is formatted through
            // ExportHelper.GetInvariantLongDate rather than written as a raw DateTime.
            return new[]
            {
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId",
                    data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId", data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId",
                    data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("Sort",
                    data => data.CastOrderIndex),
            };
        }

        public csv2CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names come from the CastId property of ts_DataCast, not from
            // the export model type. DisplayFormat refers to the RoleId and PersId columns in
            // brackets.
            var dataDescriptor = new csv2CsvFile
            {
                Name = FileName,
                DisplayFormat = "[RoleId] [PersId]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataCast c) => c.CastId, cultures)
            };

            // Four columns are built inline; the last comes from
            // ExportHelper.CreateLastModifiedOnCsvColumn, the helper all three builders here use
            // for that column.
            dataDescriptor.Columns = new[]
            {
                new CsvColumn
                {
                    // Each id column is typed Int and carries a CsvRelation naming a target file
                    // and column, so rows can be joined to activities, roles and persons. The
                    // relation gives the target column name literally, which is why PersId points
                    // at "PersonId" in persons.csv.
                    Name = "ActivityId", DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty((ts_DataCast c) => c.ActivityId, cultures),
                    Relations = new[]
                    {
                        new CsvRelation() {CsvFile = "activities.csv", Column = "ActivityId"},
                    },
                },
                new CsvColumn
                {
                    Name = "RoleId", DataType = CsvDataType.Int,
                    LocalizedNames =
                        ExportHelper.CreateLocalizedNamesForProperty((ts_DataCast c) => c.RoleId, cultures),
                    Relations = new[]
                    {
                        new CsvRelation {CsvFile = "roles.csv", Column = "RoleId"},
                    },
                },
                new CsvColumn
                {
                    Name = "PersId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataCast c) => c.PersonId,
                        cultures),
                    Relations = new[]
                    {
                        new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" },
                    },
                },
                new CsvColumn
                {
                    Name = "Sort", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty((ts_DataCast c) => c.CastOrderIndex,
                        cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),

            };


            return dataDescriptor;
        }
    }
}
