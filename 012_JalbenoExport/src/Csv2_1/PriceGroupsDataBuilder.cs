/*
 * Exports price categories as price groups: one CSV row per ts_DataPriceCategory, plus a metadata
 * description of the file. InitializeFunctions gives four column values in order: identity, short
 * name, name and change time. GetMetaData declares matching columns with their types and captions.
 * No column declares a relation to another file.
 */
using System;
using System.Globalization;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class PriceGroupsDataBuilder : Core.Export.CsvDataBuilder<ts_DataPriceCategory>, Csv.ICsvMetaDataProvider
    {
        /// <summary>
        /// Name given to the exported file in GetMetaData.
        /// </summary>
        public const string FileName = "pricegroups.csv";
        /// <summary>
        /// Shared by the first value function and the first metadata column.
        /// </summary>
        public const string IdentityColumnName = "PriceGroupId";
        
        protected override Tuple<string, Func<ts_DataPriceCategory, object>>[] InitializeFunctions()
        {
            // ShortName and Name both pass through ConvertLineBreaks, while the identity is
            // written straight from PriceCategoryId.
            return new Tuple<string, Func<ts_DataPriceCategory, object>>[]
                {
                    new Tuple<string, Func<ts_DataPriceCategory, object>>(IdentityColumnName, data => data.PriceCategoryId),
                    new Tuple<string, Func<ts_DataPriceCategory, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.ShortName)),
                    new Tuple<string, Func<ts_DataPriceCategory, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataPriceCategory, object>>("LastModifiedOn",data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                };
        }

        #region ICsvMetaDataProvider Members

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file caption comes from the ts_DataPriceCategory_C type, and the display format
            // refers to the Name column. The last column is supplied by the shared helper instead
            // of being spelled out here.
            var result = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = @"Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataPriceCategory_C), cultures),
                    Columns = new[]
                        {
                            new CsvColumn
                                {
                                    // The identity column carries no LocalizedNames.
                                    Name = IdentityColumnName,
                                    DataType = CsvDataType.Int,
                                },
                            new CsvColumn
                                {
                                    Name = "ShortName", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.ShortName, cultures),
                                },
                            new CsvColumn
                                {
                                    Name = "Name", 
                                    DataType = CsvDataType.String,
                                    LocalizedNames = Csv.ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.Name, cultures),
                                },
                            Csv.ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        }
                };
            return result;
        }

        #endregion
    }
}
