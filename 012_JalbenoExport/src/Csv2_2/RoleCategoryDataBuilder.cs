/*
 * Turns role type records into rows of roleTypes.csv and describes that file's columns. Each row
 * flattens the record's category into three columns: the category id, the category name and the
 * category kind, read through the RoleTypeCategory navigation. The file name and key column are
 * public constants because RoleDataBuilder uses them as the target of its RoleTypeId relation.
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
    public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Renaming either constant also changes the relation target in RoleDataBuilder, because
        /// that builder reads these constants.
        /// </summary>
        public const string FileName = "roleTypes.csv";
        public const string IdentityColumnName = "RoleTypeId";

        /// <summary>
        /// The category name and category-kind selectors go through data.RoleTypeCategory, so each
        /// record must have its category available when it is exported. Column names such as
        /// "RoleTypCategoryId" must be spelled exactly as in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataRoleType, object>>[]
            {
                new Tuple<string, Func<ts_DataRoleType, object>>(IdentityColumnName, data => data.RoleTypeId),
                new Tuple<string, Func<ts_DataRoleType, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataRoleType, object>>("EnglishName", data => data.NameEN),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypCategoryId", data => data.RoleTypeCategoryId),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypCategoryName", data => data.RoleTypeCategory.Name),
                new Tuple<string, Func<ts_DataRoleType, object>>("RoleTypeCategoryCategory", data => data.RoleTypeCategory.RoleTypeCategory.GetVal()),
                new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedOn", production => production.LastModified.GetInvariantLongDateTime()),
            };
        }


        /// <summary>
        /// Unlike the other builders, the file-level localized names come from the type
        /// ts_DataRoleType_C and not from a property. The category-kind column gets an enum data
        /// type built from RoleTypeCategory for the given cultures. Its header, like the category
        /// name's header, is localized from ts_DataRoleTypeCategory.
        /// </summary>
        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = CreateLocalizedNamesForType(typeof(ts_DataRoleType_C), cultures),
                Columns = new CsvColumn[]
                {
                    new CsvColumn
                    {
                        // The key column has no localized names. It is the column
                        // RoleDataBuilder's RoleTypeId relation points to.
                        Name = IdentityColumnName,
                        DataType = Int,
                    },
                    new CsvColumn
                    {
                        Name = "Name",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRoleType>(a=>a.Name, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "EnglishName",
                        DataType = CsvDataType.String,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRoleType>(a=>a.NameEN, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "RoleTypCategoryId",
                        DataType =  Int ,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRoleType>(a=>a.RoleTypeCategoryId, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "RoleTypCategoryName",
                        DataType =  CsvDataType.String ,
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>(a=>a.Name, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "RoleTypeCategoryCategory",
                        DataType = CreateEnumDataType<RoleTypeCategory>(cultures),
                        LocalizedNames = CreateLocalizedNamesForProperty<ts_DataRoleTypeCategory>(a => a.RoleTypeCategory, cultures),
                    },
                    CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
