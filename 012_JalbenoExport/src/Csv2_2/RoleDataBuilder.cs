/*
 * Turns role records into rows of roles.csv and describes that file's columns. Each role carries
 * two foreign keys: RoleTypeId links to roleTypes.csv through RoleCategoryDataBuilder's constants,
 * and ProductionId links to productions.csv by literal name. Boolean flags are written through
 * ConvertBoolToString and declared with the Boolean data type. The value lists and the metadata
 * columns use different orders, but their names must match.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System.Linq.Expressions;
using static Jalbeno.Export.Csv.ExportHelper;
using static Jalbeno.Framework.Csv.MetaData.CsvDataType;

namespace Jalbeno.Export.Csv2_2
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Public, so other builders can point relations at roles.csv and its key column in the
        /// same way this file points at role types.
        /// </summary>
        public const string FileName = "roles.csv";
        public const string IdentityColumnName = "RoleId";

        /// <summary>
        /// Exported names differ from the property names: Name comes from RoleExport, Sort comes
        /// from Pos, and EnglishName comes from EffektiveNameEN.
        /// </summary>
        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            // The two flags go through ConvertBoolToString, so their text form is decided in one
            // place for every Boolean column.
            return new Tuple<string, Func<ts_DataRole, object>>[]
            {
                new Tuple<string, Func<ts_DataRole, object>>(IdentityColumnName, data => data.RoleId),
                 new Tuple<string, Func<ts_DataRole, object>>("ProductionId", data => data.ProductionId),
                new Tuple<string, Func<ts_DataRole, object>>("RoleTypeId", data => data.RoleTypeId),

                new Tuple<string, Func<ts_DataRole, object>>("Name", data => data.RoleExport.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataRole, object>>("Sort", data => data.Pos),
                new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", data => data.IsStarRole.ConvertBoolToString()),
                new Tuple<string, Func<ts_DataRole, object>>("IsProductionTeam", production => production.IsProductionTeam.ConvertBoolToString()),
                new Tuple<string, Func<ts_DataRole, object>>("EnglishName", data => data.EffektiveNameEN),
                new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => production.LastModified.GetInvariantLongDateTime()),
            };
        }

        /// <summary>
        /// The file-level localized names come from the RoleId property. Some headers come from a
        /// different property than the one that supplies the value. For example, EnglishName's
        /// header comes from NameEN while its value comes from EffektiveNameEN.
        /// </summary>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile()
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(b => b.RoleId, cultures),
                Columns = new CsvColumn[]
                {
                    new CsvColumn
                    {
                        // The key column is declared without localized names or relations.
                        Name = IdentityColumnName,
                        DataType = Int,
                    },
                    new CsvColumn
                    {
                        Name = "RoleTypeId",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a => a.RoleTypeId,cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // The relation reads RoleCategoryDataBuilder's constants, so a
                                // change to that file's name or key column carries over here
                                // without editing this builder.
                                CsvFile = RoleCategoryDataBuilder.FileName,
                                Column = RoleCategoryDataBuilder.IdentityColumnName,
                            }
                         }
                    },
                    new CsvColumn
                    {
                        Name = "ProductionId",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a => a.ProductionId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation
                            {
                                // This is a literal, so it must match the productions file name
                                // and key column by hand, as in the time-flow builder.
                                CsvFile = "productions.csv",
                                Column = "ProductionId",
                            }
                         }
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a=>a.RoleExport, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "Sort",
                        DataType = Int,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a=>a.Pos, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "IsStarRole",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a=>a.IsStarRole, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "IsProductionTeam",
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a=>a.IsProductionTeam, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "EnglishName",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRole>(a=>a.NameEN, cultures),
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
