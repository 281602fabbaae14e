/*
 * Exports cast entries as rows of casts.csv and describes that file. Each entry is a
 * CastOrProductionTeamExportModel that links an activity, a role and a person. InitializeFunctions
 * reads the three ids through the model's Activity, Role and Person objects, along with the cast
 * order and the modification date. GetMetaData declares the same column names with their types and
 * with links to activities.csv, roles.csv and persons.csv. Labels for the file and its columns
 * come from ts_DataCast properties, not from the export model.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Extension of <see cref="CsvDataBuilder" />
    /// for Casts-Data.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>, ICsvMetaDataProvider
    {
        #region Fields

        /// <summary>
        /// File name of Casts file.
        /// </summary>
        public const string FileName = "casts.csv";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Each id is read through a navigation object, so a model whose Activity, Role or Person
        /// is null throws a NullReferenceException when its row is built. In this list
        /// LastModifiedOn comes before Sort, while GetMetaData lists Sort before LastModifiedOn.
        /// </summary>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            return new[]
            {
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "ActivityId",
                    data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "RoleId",
                    data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "PersId",
                    data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "Sort",
                    data => data.CastOrderIndex)
            };
        }

        /// <summary>
        /// Get the Metadata for Casts
        /// </summary>
        /// <param name="cultures">All available cultures</param>
        /// <returns>Metadata as CsvFile</returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // The display format combines the RoleId and PersId columns, so a row is shown by its
            // role and person. The file's localized name is taken from the CastId property of
            // ts_DataCast.
            CsvFile metadata = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[RoleId] [PersId]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.CastId, cultures)
            };

            // No key column of its own is declared here; each of the three id columns points to
            // another file.
            metadata.Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.ActivityId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                CsvFile = "activities.csv",
                                Column = "ActivityId"
                            }
                        }
                    },
                    new CsvColumn
                    {
                        Name = "RoleId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.RoleId, cultures),
                        Relations = new[]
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
                        Name = "PersId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(c => c.PersonId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // The export column is named PersId, but the link targets the
                                // PersonId column of persons.csv, so matching rows must follow the
                                // relation, not equal column names.
                                CsvFile = "persons.csv",
                                Column = "PersonId"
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
                };

            return metadata;
        }

        #endregion Methods
    }
}
