/*
 * Writes function records as bjbfunctions.csv and supplies the metadata that describes that file.
 * Each row comes from a ts_DataBuehnenJahrbuchFunction through the name-and-lambda pairs of
 * InitializeFunctions, and GetMetaData declares the same seven columns in matching order. The
 * SubdivisionId column links each function to a row of the subdivision file through that builder's
 * public constants. In turn, the persons-functions builder uses this file's FileName and
 * IdentityColumnName, so the builders form a chain that runs from person assignments up to forms.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

using System;
using System.Globalization;

namespace Jalbeno.Export.Csv1_9;

public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>, ICsvMetaDataProvider
{
   /// <summary>
   /// BuehnenJahrbuchPersonsFunctionsDataBuilder uses these constants for its FunctionId relation,
   /// so renaming the file or the identity column changes that relation as well.
   /// </summary>
   public const string FileName = "bjbfunctions.csv";
   public const string IdentityColumnName = "FunctionId";

   /// <summary>
   /// SortByGender is not exported as a raw value but converted through
   /// ExportHelper.ConvertBoolToString. The other values are exported as read, apart from the
   /// last-modified pair, which goes through ExportHelper. Keep every name equal to its column in
   /// GetMetaData.
   /// </summary>
   protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
   {
      return
      [
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(IdentityColumnName, (data) => data.FunctionId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SubdivisionId", (data) => data.SubdivisionId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Name", (data) => data.Name),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Sort", (data) => data.Sort),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SortByGender", (data) => ExportHelper.ConvertBoolToString(data.SortByGender)),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
      ];
   }

   /// <summary>
   /// Returns a new CsvFile per call. The file-level localized name comes from the type
   /// ts_DataBuehnenJahrbuchFunction_C, and the per-column names come from the matching properties
   /// of ts_DataBuehnenJahrbuchFunction, all for the given cultures.
   /// </summary>
   public CsvFile GetMetaData(params CultureInfo[] cultures)
   {
      var file = new CsvFile();
      file.Name = FileName;
      file.DisplayFormat = "Name";
      file.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchFunction_C), cultures);
      file.Columns =
      [
         new CsvColumn {
            // Only the identity column has no localized names. The relation below reads the
            // subdivision builder's constants, so both files agree on the file name and key name.
            Name = IdentityColumnName,
            DataType = CsvDataType.Int
         },
         new CsvColumn {
            Name = "SubdivisionId",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.SubdivisionId, cultures),
            Relations = [
                 new CsvRelation { CsvFile = BuehnenJahrbuchSubdivisionDataBuilder.FileName, Column = BuehnenJahrbuchSubdivisionDataBuilder.IdentityColumnName }
            ]
         },
         new CsvColumn {
            Name = "Name",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.Name, cultures)
         },
         new CsvColumn {
            Name = "Sort",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.Sort, cultures)
         },
         new CsvColumn {
            Name = "SortByGender",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a => a.SortByGender, cultures)
         },
         ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
         ExportHelper.CreateLastModifiedByCsvColumn(cultures)
      ];

      return file;
   }
}
