/*
 * Exports price categories as pricegroups.csv and renames PriceCategoryId to the key column
 * PriceGroupId. InitializeFunctions returns the four column selectors. Both text columns pass
 * through ExportHelper.ConvertLineBreaks, and the modification time is formatted by
 * GetInvariantLongDateTime. GetMetaData describes the same four columns, with types and with
 * captions drawn from ts_DataPriceCategory and ts_DataPriceCategory_C for each requested culture.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Localization;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv2_2
{
    public class PriceGroupsDataBuilder : CsvDataBuilder<ts_DataPriceCategory>, ICsvMetaDataProvider
    {
        public const string FileName = "pricegroups.csv";
        public const string IdentityColumnName = "PriceGroupId";

        #region Columns
        protected override Tuple<String, Func<ts_DataPriceCategory, Object>>[] InitializeFunctions()
        {
            return new Tuple<String, Func<ts_DataPriceCategory, Object>>[]
            {
                new (IdentityColumnName, data => data.PriceCategoryId),
                new ("ShortName", data => ExportHelper.ConvertLineBreaks(data.ShortName)),
                new ("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new ("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),

            };
        }
        #endregion

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataPriceCategory_C), cultures),
                Columns = new CsvColumn[]
                {
                    new() { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new()
                    {
                        Name = "ShortName", DataType = CsvDataType.String, 
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.ShortName, cultures)
                    },
                    new()
                    {
                        Name = "Name", DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPriceCategory>(a => a.Name, cultures)
                    },

                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };

            return file;
        }
    }
}
