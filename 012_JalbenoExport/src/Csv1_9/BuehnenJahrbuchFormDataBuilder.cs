/*
 * Exports form records as bjbforms.csv and describes that file's layout. InitializeFunctions pairs
 * each column name with a lambda that reads or converts one value from a
 * ts_DataBuehnenJahrbuchForm. GetMetaData builds a CsvFile that lists the same seven columns in
 * the same order, with their data types and localized captions. The FileName and
 * IdentityColumnName constants are public so that other builders can point their relations at this
 * file, as the subdivision builder does for its FormId column.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

using System;
using System.Globalization;

namespace Jalbeno.Export.Csv1_9;

public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>, ICsvMetaDataProvider
{
   /// <summary>
   /// Public so that the subdivision builder's FormId relation can name this file through the
   /// constant rather than repeating the literal.
   /// </summary>
   public const string FileName = "bjbforms.csv";
   public const string IdentityColumnName = "FormId";

   /// <summary>
   /// Column names here must stay equal to the Name values in GetMetaData. The OrderIndex property
   /// is exported under the column name Sort. The two last-modified values are turned into text
   /// through ExportHelper rather than written as raw values.
   /// </summary>
   protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
   {
      return
      [
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(IdentityColumnName, (data) => data.FormId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DepartmentId", (data) => data.DepartmentId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Name", (data) => data.Name),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Sort", (data) => data.OrderIndex),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DisplayName", (data) => data.DisplayName),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
      ];
   }

   /// <summary>
   /// Builds a new CsvFile on each call. The same cultures array goes to every ExportHelper call,
   /// so the file's localized name and each column's localized names are created for the same set
   /// of cultures. DisplayFormat refers to the Name column.
   /// </summary>
   public CsvFile GetMetaData(params CultureInfo[] cultures)
   {
      var file = new CsvFile();
      file.Name = FileName;
      file.DisplayFormat = "Name";
      file.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchForm_C), cultures);
      file.Columns =
      [
         new CsvColumn {
            // The identity column gets no LocalizedNames, unlike the other columns. DepartmentId
            // relates to the DepartmentId column of bjbdepartments.csv, and that relation is
            // written with literals rather than with a builder constant.
            Name = IdentityColumnName,
            DataType = CsvDataType.Int
         },
         new CsvColumn {
            Name = "DepartmentId",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.DepartmentId, cultures),
            Relations = [
                new CsvRelation { CsvFile = "bjbdepartments.csv", Column = "DepartmentId" }
            ]
         },
         new CsvColumn {
            Name = "Name",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.Name, cultures)
         },
         new CsvColumn {
            Name = "Sort",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.OrderIndex, cultures)
         },
         new CsvColumn {
            Name = "DisplayName",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a => a.DisplayName, cultures)
         },
         ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
         ExportHelper.CreateLastModifiedByCsvColumn(cultures)
      ];

      return file;
   }
}
