/*
 * Exports production attachments as a CSV file. InitializeFunctions turns each attachment into six
 * column values. GetMetaData describes the same six columns by name and in the same order, with
 * their data types, localized headers and a link from ProductionId to the productions file. The
 * IdentityColumnName and AttachmentSubFolder constants are shared by both lists, so a renamed or
 * added column has to be changed in both places. The Filename values point at files inside the
 * productionattachments subfolder.
 */
#region Using Directives

using System;
using System.Globalization;
using System.IO;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Properties;
using Jalbeno.Framework.Csv.MetaData;

#endregion

namespace Jalbeno.Export.Csv2_1;

public class ProductionAttachmentDataBuilder : CsvDataBuilder<IProductionDataClassAttachment>, ICsvMetaDataProvider
{
    public const string AttachmentSubFolder = "productionattachments";

    /// <summary>
    /// Built from the subfolder name, so this gives "productionattachments.csv".
    /// </summary>
    public const string FileName = AttachmentSubFolder + ".csv";

    /// <summary>
    /// Used as the first exported column and as the first column in the metadata, which keeps the
    /// two lists in step.
    /// </summary>
    public const string IdentityColumnName = "AttachmentId";

    /// <summary>
    /// Each pair is a column header and the function that reads its value. For an attachment with
    /// Id 42 and original name "scan.pdf", Filename becomes "productionattachments/42.pdf". A name
    /// with no extension gives "productionattachments/42".
    /// </summary>
    protected override Tuple<string, Func<IProductionDataClassAttachment, object>>[] InitializeFunctions()
    {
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

    /// <summary>
    /// The cultures only feed the localized file and column names. Unlike the other columns, the
    /// identity column gets no localized names.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        return new CsvFile
        {
            Name = ProductionAttachmentDataBuilder.FileName,
            DisplayFormat = "Filename",
            LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment", cultures),
            Columns = new[]
            {
                new CsvColumn
                {
                    Name = ProductionAttachmentDataBuilder.IdentityColumnName,
                    DataType = CsvDataType.Int
                },
                new CsvColumn
                {
                    Name = "ProductionId",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_ProductionId", cultures),
                    Relations = new[]
                    {
                        new CsvRelation
                        {
                            // Ties each ProductionId here to the ProductionId column of the
                            // productions file.
                            CsvFile = "productions.csv",
                            Column = "ProductionId"
                        }
                    }
                },
                new CsvColumn
                {
                    Name = "Filename",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Filename", cultures)
                },
                new CsvColumn
                {
                    Name = "Sort",
                    DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Sort", cultures)
                },
                new CsvColumn
                {
                    Name = "Note",
                    DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNames(Resources.ResourceManager, "ProductionAttachment_Note", cultures)
                },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
            }
        };
    }
}
