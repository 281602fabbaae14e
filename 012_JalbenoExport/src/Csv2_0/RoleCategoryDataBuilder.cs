/*
 * Exports role types as rows of roleTypes.csv, with each row carrying its category's id, name and
 * type alongside the role type's own fields. It also describes the same columns as metadata.
 * InitializeFunctions supplies one name-and-extractor pair per column, and GetMetaData lists those
 * columns in the same order with their types and localized names.
 */
using System;
using System.Globalization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using CsvDataType = System.Tuple<string, System.Func<Jalbeno.DataClasses.Dispo.ts_DataRoleType, object>>;

namespace Jalbeno.Export.Csv2_0
{
    public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// RoleDataBuilder uses this as the target of its RoleTypeId relation, so renaming it
        /// changes that link too.
        /// </summary>
        public const string FileName = "roleTypes.csv";
        public const string IdentityColumnName = "RoleTypeId";

        protected override CsvDataType[] InitializeFunctions()
        {
            // Only Name has its line breaks converted; EnglishName is written as stored. The
            // category-name and category-type cells read through RoleTypeCategory, so every record
            // must have it non-null. The category type is written via ToString of its value, and
            // LastModified as an invariant long date.
            var dataType = new[]
            {
                new CsvDataType(IdentityColumnName, data => data.RoleTypeId),
                new CsvDataType("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new CsvDataType("EnglishName", data => data.NameEN),
                new CsvDataType("RoleTypCategoryId", data => data.RoleTypeCategoryId),
                new CsvDataType("RoleTypCategoryName", data => data.RoleTypeCategory.Name),
                new CsvDataType("RoleTypeCategoryType", data => data.RoleTypeCategory.RoleTypeCategory.ToString()),
                new CsvDataType("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified))
            };
            return dataType;
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Unlike the other builders here, the localized file names come from the
            // ts_DataRoleType_C type rather than from a property.
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataRoleType_C), cultures)
            };
            
            // The two category columns take their localized names from ts_DataRoleTypeCategory
            // properties, because their values come from the category record. The names must match
            // InitializeFunctions exactly, including the RoleTyp spelling.
            file.Columns = new[]
            {
                new CsvColumn
                {
                    // The identity column carries no localized names or relations, and
                    // RoleDataBuilder's RoleTypeId relation points at it.
                    Name = IdentityColumnName,
                    DataType = Framework.Csv.MetaData.CsvDataType.Int,
                },
                new CsvColumn
                {
                    Name = "Name",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>((a => a.Name), cultures)
                },
                new CsvColumn
                {
                    Name = "EnglishName",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>((a => a.NameEN), cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypCategoryId",
                    DataType = Framework.Csv.MetaData.CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>((a => a.RoleTypeCategoryId), cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypCategoryName",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>((a => a.Name), cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypeCategoryType",
                    DataType = Framework.Csv.MetaData.CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>((a => a.RoleTypeCategory), cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return file;
        }
    }
}
