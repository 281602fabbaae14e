/*
 * Turns production attachment records into CSV rows and describes the resulting file as metadata.
 * InitializeFunctions pairs each column name with a lambda that reads that value from one
 * attachment, and GetMetaData describes the same six columns in the same order, with their data
 * types and localized names.
 */
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;
using System.IO;
using Resources = Jalbeno.Export.Properties.Resources;

namespace Jalbeno.Export.Csv2_2
{
    public class ProductionAttachmentDataBuilder : CsvDataBuilder<IProductionDataClassAttachment>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Also the path prefix written into the Filename column, so each row points at a file
        /// inside this subfolder.
        /// </summary>
        public const string AttachmentSubFolder = "productionattachments";
        public const string FileName = "productionattachments.csv";
        public const string IdentityColumnName = "AttachmentId";

        #region Initialization of functions for each data class

        /// <summary>
        /// The Filename value is built from the attachment Id plus the extension of the original
        /// name. For example, Id 42 with "scan.pdf" gives "productionattachments/42.pdf". Without
        /// an extension, or with a null name, Path.GetExtension adds nothing and the value is
        /// "productionattachments/42".
        /// </summary>
        protected override Tuple<string, Func<IProductionDataClassAttachment, object>>[] InitializeFunctions()
        {
            return new[]
            {
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>(IdentityColumnName, pa => pa.Id),
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>("ProductionId", pa => pa.ProductionId),
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>("Filename", pa => AttachmentSubFolder + "/" + pa.Id + Path.GetExtension(pa.OriginalFileName)),
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>("Sort", pa => pa.Sort),
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>("Note", pa => ExportHelper.ConvertLineBreaks(pa.Note)),
                Tuple.Create<string, Func<IProductionDataClassAttachment, object>>("LastModifiedOn", pa => ExportHelper.GetInvariantLongDateTime(pa.LastModified))
            };
        }

        #endregion

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The file's localized names come from the "ProductionAttachment" resource key, which
            // is also the prefix of each column's key.
            CsvFile file = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Filename",
                LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment", cultures)
            };

            // Only the identity column has no localized names. ProductionId is declared as a
            // relation to the ProductionId column of productions.csv, and the LastModifiedOn
            // column comes from the shared helper.
            file.Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn
                {
                    Name = "ProductionId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment" + "_ProductionId", cultures),
                    Relations = new[] { new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" } }
                },
                new CsvColumn { Name = "Filename", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment" + "_Filename", cultures) },
                new CsvColumn { Name = "Sort", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment" + "_Sort", cultures) },
                new CsvColumn { Name = "Note", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment" + "_Note", cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            };

            return file;
        }
    }
}
