/*
 * Exports production attachments as rows of productionattachments.csv and declares that file's
 * metadata. Each row points at the attachment's file in the productionattachments subfolder, under
 * a name built from the attachment id. The ProductionId column is declared as a relation to
 * productions.csv. InitializeFunctions supplies column names with value functions, and GetMetaData
 * repeats those columns with their types and resource-based localized names.
 */
namespace Jalbeno.Export.Csv2_0
{
    using System;
    using System.Globalization;
    using System.IO;

    using Jalbeno.Core.Attachments;
    using Jalbeno.Export.Csv;
    using Jalbeno.Export.Properties;
    using Jalbeno.Framework.Csv.MetaData;

    public class ProductionAttachmentDataBuilder : Core.Export.CsvDataBuilder<IProductionDataClassAttachment>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used as the prefix of every Filename value, which becomes a relative path joined with a
        /// forward slash.
        /// </summary>
        public const string AttachmentSubFolder = "productionattachments";
        public const string FileName = "productionattachments.csv";
        public const string IdentityColumnName = "AttachmentId";

        protected override Tuple<string, Func<IProductionDataClassAttachment, object>>[] InitializeFunctions()
        {
            // Filename keeps only the extension of the original name. Id 42 with OriginalFileName
            // "scan.PDF" gives "productionattachments/42.PDF", and a name without an extension
            // gives "productionattachments/42". Note goes through ConvertLineBreaks, while the ids
            // and Sort are written as raw values.
            return new[]
                       {
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>(IdentityColumnName, pa => pa.Id),
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>("ProductionId", pa => pa.ProductionId),
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>("Filename", pa => AttachmentSubFolder + "/" + pa.Id + Path.GetExtension(pa.OriginalFileName)),
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>("Sort", pa => pa.Sort),
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>("Note", pa => ExportHelper.ConvertLineBreaks(pa.Note)),
                           new Tuple<string, Func<IProductionDataClassAttachment, object>>("LastModifiedOn", pa => ExportHelper.GetInvariantLongDate(pa.LastModified))
                       };
        }

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // Localized names here are looked up by key in the Resources manager rather than
            // derived from data-class properties, and rows are displayed by their Filename.
            var csvFile = new CsvFile {
                                          Name = FileName,
                                          DisplayFormat = "Filename",
                                          LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment", cultures)
                                      };
            // The relation literals "productions.csv" and "ProductionId" match the FileName and
            // IdentityColumnName constants of ProductionDataBuilder.
            csvFile.Columns = new[]
                                  {
                                      new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                                      new CsvColumn { Name = "ProductionId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_ProductionId", cultures), Relations = new[] { new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" } } },
                                      new CsvColumn { Name = "Filename", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Filename", cultures) },
                                      new CsvColumn { Name = "Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Sort", cultures) },
                                      new CsvColumn { Name = "Note", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Note", cultures) },
                                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                  };
            return csvFile;
        }
    }
}
