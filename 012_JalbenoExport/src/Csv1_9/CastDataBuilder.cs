/*
 * Exports rows that each link an activity, a role and a person to casts.csv, and describes that
 * file's layout for readers of the export metadata. InitializeFunctions pairs each column name
 * with a function that reads that column's value from one CastOrProductionTeamExportModel.
 * GetMetaData builds a CsvFile that gives the columns their data types, their localized captions
 * and their links to activities.csv, roles.csv and persons.csv. The two methods share no state and
 * are tied only by matching column-name strings, so renaming a column means editing both. Captions
 * are taken from ts_DataCast properties, although the rows themselves are export models.
 */
namespace Jalbeno.Export.Csv1_9
{
    using System;
    using System.Linq.Expressions;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Export;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;
    using Jalbeno.Framework.Guard;

    /// <summary>
    /// CSV data provider for casts.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The file's name.
        /// </summary>
        public const string FileName = "casts.csv";

        /// <summary>
        /// Initializes the functions array.
        /// </summary>
        /// <returns>
        /// The <see cref="Func{CastOrProductionTeamExportModel,T}"/> array.
        /// </returns>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            // Every id is read through a navigation property, so each model needs non-null
            // Activity, Role and Person, or its extractor throws a NullReferenceException.
            // LastModified is passed through GetInvariantLongDate and UserModified through
            // GetUserName, so those two columns are written through the shared helpers and not as
            // stored. The three ids and CastOrderIndex are returned unchanged. With no models
            // there are no rows, but the six column definitions still exist.
            return new[] {
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "ActivityId",
                            data => data.Activity.ActivityId),
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "RoleId",
                            data => data.Role.RoleId),
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "PersId",
                            data => data.Person.PersonId),
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "LastModifiedOn",
                            data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "LastModifiedBy",
                            data => ExportHelper.GetUserName(data.UserModified)),
                        Tuple.Create<string, Func<CastOrProductionTeamExportModel, object>>(
                            "Sort",
                            data => data.CastOrderIndex)
                    };
        }

        /// <summary>
        /// Gets the meta information.
        /// </summary>
        /// <param name="cultures">
        /// The cultures.
        /// </param>
        /// <returns>
        /// The <see cref="CsvFile"/>.
        /// </returns>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            // The file caption is localized from ts_DataCast.CastId for each culture passed in;
            // with no cultures the params array is empty. DisplayFormat combines the RoleId and
            // PersId columns in brackets. The two last-modified columns come from shared
            // ExportHelper factories, not inline definitions, so other builders get the same
            // definitions.
            return new CsvFile
                       {
                           Name = FileName,
                           DisplayFormat = "[RoleId] [PersId]",
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(
                               c => c.CastId,
                               cultures),
                           Columns = new[]
                                         {
                                             new CsvColumn
                                                 {
                                                     // Each id column is declared Int and carries a
                                                     // Relations entry that names the file and column it
                                                     // points to, so a reader of the metadata can join
                                                     // casts.csv rows to the referenced file.
                                                     Name = "ActivityId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames =
                                                         ExportHelper.CreateLocalizedNamesForProperty<
                                                             ts_DataCast>(c => c.ActivityId, cultures),
                                                     Relations =
                                                         new[]
                                                             {
                                                                 new CsvRelation
                                                                     {
                                                                         // Relation targets are plain string literals, not
                                                                         // constants from the referenced builder, so the
                                                                         // compiler never checks them against that file's
                                                                         // real column names.
                                                                         CsvFile = "activities.csv",
                                                                         Column = "ActivityId"
                                                                     }
                                                             }
                                                 },
                                             new CsvColumn
                                                 {
                                                     Name = "RoleId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames =
                                                         ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(
                                                             c => c.RoleId, cultures),
                                                     Relations =
                                                         new[]
                                                             {
                                                                 new CsvRelation { CsvFile = "roles.csv", Column = "RoleId" }
                                                             }
                                                 },
                                             new CsvColumn
                                                 {
                                                     Name = "PersId",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames =
                                                         ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(
                                                             c => c.PersonId, cultures),
                                                     Relations =
                                                         new[]
                                                             {
                                                                 new CsvRelation
                                                                     {
                                                                         // The local column is PersId but the referenced
                                                                         // column in persons.csv is PersonId, so this
                                                                         // relation links two differently named columns.
                                                                         // Renaming either side means editing this string by
                                                                         // hand.
                                                                         CsvFile = "persons.csv",
                                                                         Column = "PersonId"
                                                                     }
                                                             }
                                                 },
                                             new CsvColumn
                                                 {
                                                     Name = "Sort",
                                                     DataType = CsvDataType.Int,
                                                     LocalizedNames =
                                                         ExportHelper.CreateLocalizedNamesForProperty<ts_DataCast>(
                                                             c => c.CastOrderIndex, cultures)
                                                 },
                                             ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                             ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                         }
                       };
        }
    }
}
