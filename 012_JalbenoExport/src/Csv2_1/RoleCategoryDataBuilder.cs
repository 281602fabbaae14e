/*
 * Exports role types to roleTypes.csv and describes that file's columns. InitializeFunctions maps
 * each header to a value read from a role type or from its RoleTypeCategory, putting the
 * category's id, name and kind into the same row. GetMetaData lists the matching columns with
 * their types and localized labels.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// RoleDataBuilder uses this constant in its RoleTypeId relation, so renaming the file here
        /// also moves that link.
        /// </summary>
        public const string FileName = "roleTypes.csv";

        public const string IdentityColumnName = "RoleTypeId";

        protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
        {
            // The two category name columns read through data.RoleTypeCategory, so each exported
            // record must have its category present. Header strings such as RoleTypCategoryId must
            // match the metadata Name values character for character.
            return new[] {
                new Tuple<string, Func<ts_DataRoleType, object>>(IdentityColumnName, (data => data.RoleTypeId)),
                new Tuple<string, Func<ts_DataRoleType, object>>("Name", (data => ExportHelper.ConvertLineBreaks(data.Name))),
                new Tuple<string, Func<ts_DataRoleType, object>>("EnglishName", (data => data.NameEN)),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypCategoryId", (data => data.RoleTypeCategoryId)),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypCategoryName", (data => data.RoleTypeCategory.Name)),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypeCategoryType", (data => data.RoleTypeCategory.RoleTypeCategory.ToString())),
                new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedOn", (production => ExportHelper.GetInvariantLongDate(production.LastModified)))
            };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file label comes from the type ts_DataRoleType_C rather than from a property,
            // unlike the other builders here.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = nameof(ts_DataRoleType.Name),
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataRoleType_C), cultures)
            };

            // The last two category columns take their localized names from
            // ts_DataRoleTypeCategory properties, because their values come from the related
            // category and not from the role type. RoleTypeCategoryType is declared String because
            // the selector writes the value's ToString form.
            csvFile.Columns = new[] {
                new CsvColumn
                {
                    Name = IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = nameof(ts_DataRoleType.Name),
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.Name, cultures)
                },
                new CsvColumn
                {
                    Name = "EnglishName",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.NameEN, cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypCategoryId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleType>(a => a.RoleTypeCategoryId, cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypCategoryName",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>(a => a.Name, cultures)
                },
                new CsvColumn
                {
                    Name = "RoleTypeCategoryType",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>(a => a.RoleTypeCategory, cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            };

            return csvFile;
        }
    }
}
