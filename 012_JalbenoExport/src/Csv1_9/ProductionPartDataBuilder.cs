/*
 * Describes how ProductionChild records, each linking a parent production to a child production
 * with a sort value, become rows of productionparts.csv, and what that file's schema is.
 * InitializeFunctions pairs each column name with a function that reads the value from one record.
 * GetMetaData describes the same five columns in the same order, with data types, localized names
 * and links into productions.csv.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9;

public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>, ICsvMetaDataProvider
{
    /// <summary>
    /// Used as the metadata file name; relations refer to target files by literal names such as
    /// "productions.csv", so those strings must match the name under which the target file is
    /// exported.
    /// </summary>
    public const string FileName = "productionparts.csv";

    /// <summary>
    /// Each tuple pairs a CSV column name with a function reading that column's value from one
    /// ProductionChild. The names and order here match the Columns array in GetMetaData, so adding,
    /// removing or renaming a column needs the same change in both places.
    /// </summary>
    protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
    {
        // The last two columns use the fixed names LastModifiedOn and LastModifiedBy rather than
        // property names, and pair in position with the two ExportHelper columns at the end of
        // GetMetaData. The date goes through GetInvariantLongDate and the user through
        // GetUserName.
        return new[]
        {
            new Tuple<string, Func<ProductionChild, object>>(
                nameof(ProductionChild.ParentProductionId),
                data => data.ParentProductionId
            ),
            new Tuple<string, Func<ProductionChild, object>>(
                nameof(ProductionChild.ChildProductionId),
                data => data.ChildProductionId
            ),
            new Tuple<string, Func<ProductionChild, object>>(
                nameof(ProductionChild.Sort),
                data => data.Sort
            ),
            new Tuple<string, Func<ProductionChild, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()
            ),
            new Tuple<string, Func<ProductionChild, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName()
            )
        };
    }

    /// <summary>
    /// Passes the caller's cultures unchanged to every localized-name helper, so the file and each
    /// column get names for the same set of cultures.
    /// </summary>
    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
    {
        // The file's own localized names are taken from the ChildProductionId property.
        var csvFile = new CsvFile
        {
            Name = FileName,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(
                d => d.ChildProductionId, cultures)
        };

        csvFile.Columns = new[]
        {
            new CsvColumn
            {
                // Both ID columns relate to ProductionId in productions.csv, so each row joins two
                // production rows: a parent and its child. Sort has no relation.
                Name = nameof(ProductionChild.ParentProductionId),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(
                        a => a.ParentProductionId, cultures),
                Relations = new[]
                {
                    new CsvRelation
                        { CsvFile = "productions.csv", Column = "ProductionId" }
                }
            },
            new CsvColumn
            {
                Name = nameof(ProductionChild.ChildProductionId),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(
                        a => a.ChildProductionId, cultures),
                Relations = new[]
                {
                    new CsvRelation
                        { CsvFile = "productions.csv", Column = "ProductionId" }
                }
            },
            new CsvColumn
            {
                Name = nameof(ProductionChild.Sort),
                DataType = CsvDataType.Int,
                LocalizedNames =
                    ExportHelper.CreateLocalizedNamesForProperty<ProductionChild>(
                        a => a.Sort, cultures)
            },
            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
            ExportHelper.CreateLastModifiedByCsvColumn(cultures),
        };
        return csvFile;
    }
}
