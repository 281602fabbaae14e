/*
 * Describes the cast CSV export. Each cast or production-team record becomes one row of five
 * columns, and GetMetaData describes those same columns for readers of the file.
 * InitializeFunctions and the Columns array list the columns in the same order: ActivityId,
 * RoleId, PersonId, Sort and LastModifiedOn. A column added to one list therefore needs a matching
 * entry at the same position in the other. The three id columns are marked as references to
 * columns of the same name in other CSV files.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;


namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Rows come from the export model rather than from ts_DataCast. ts_DataCast is used only
    /// through nameof and property lambdas, to supply column names and localized labels.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Also used as Name in the metadata, so the file and its description share one name.
        /// </summary>
        public const string FileName = "casts.csv";

        /// <summary>
        /// Each tuple pairs a header with a selector that reads the value from one record. The
        /// three ids are read through the Activity, Role and Person objects of the model. The Sort
        /// header takes its values from CastOrderIndex, and the metadata takes its localized names
        /// from the same property.
        /// </summary>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
            => new Tuple<string, Func<CastOrProductionTeamExportModel, object>>[]
            {
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(nameof(ts_DataCast.ActivityId), data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(nameof(ts_DataCast.RoleId), data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(nameof(ts_DataCast.PersonId), data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("Sort", data => data.CastOrderIndex),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
            };

        /// <summary>
        /// The file has no identity column of its own. Its localized names are taken from the
        /// CastId property, and DisplayFormat shows a row as its RoleId and PersonId values, each
        /// in brackets.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
            => new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[" + nameof(ts_DataCast.RoleId) + "] [" + nameof(ts_DataCast.PersonId) + "]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.CastId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = nameof(ts_DataCast.ActivityId),
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.ActivityId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // Links ActivityId to the column of the same name in
                                // activities.csv.
                                CsvFile = "activities.csv",
                                Column = nameof(ts_DataCast.ActivityId)
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = nameof(ts_DataCast.RoleId),
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.RoleId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // Links RoleId to the RoleId column of roles.csv.
                                CsvFile = "roles.csv",
                                Column = nameof(ts_DataCast.RoleId)
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = nameof(ts_DataCast.PersonId),
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.PersonId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // Links PersonId to the PersonId column of persons.csv.
                                CsvFile = "persons.csv",
                                Column = nameof(ts_DataCast.PersonId)
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.CastOrderIndex, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
    }
}
