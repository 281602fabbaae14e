/*
 * Writes person-to-function assignments as bjbpersonsfunctions.csv, one row per ts_DataContract.
 * InitializeFunctions maps contract fields to English column names, for example BJBAufgabeNr to
 * FunctionId and BJBSort to Sort, and GetMetaData describes those six columns in the same order.
 * Unlike the other builders here, it declares no identity-column constant and no DisplayFormat.
 * Both of its key columns are relations: PersonId points to persons.csv and FunctionId points to
 * the function builder's file.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

using System;
using System.Globalization;

namespace Jalbeno.Export.Csv1_9;

public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>, ICsvMetaDataProvider
{
   public const string FileName = "bjbpersonsfunctions.csv";

   /// <summary>
   /// PersonId is read directly, while the function reference, the sort order and the position text
   /// come from the contract's BJB fields. Keep these names equal to the column Names in
   /// GetMetaData.
   /// </summary>
   protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
   {
      return
      [
         Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", (data) => data.PersonId),
         Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", (data) => data.BJBAufgabeNr),
         Tuple.Create<string, Func<ts_DataContract, object>>("Sort", (data) => data.BJBSort),
         Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", (data) => data.BJBGenPos),
         Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
         Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
      ];
   }

   /// <summary>
   /// The file-level localized names come from the BJBPersonNr property of ts_DataContract, not
   /// from a type as in the other builders.
   /// </summary>
   public CsvFile GetMetaData(params CultureInfo[] cultures)
   {
      var file = new CsvFile();
      file.Name = FileName;
      file.LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(c => c.BJBPersonNr, cultures);
      file.Columns =
      [
         new CsvColumn {
            // PersonId points to persons.csv through literals, whereas FunctionId uses
            // BuehnenJahrbuchFunctionDataBuilder's constants. The last two columns come from the
            // shared ExportHelper factories, which all four builders use.
            Name = "PersonId",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.PersonId, cultures),
            Relations = [
                 new CsvRelation { CsvFile = "persons.csv", Column = "PersonId" }
            ]
         },
         new CsvColumn  {
            Name = "FunctionId",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBAufgabeNr, cultures),
            Relations = [
                 new CsvRelation  { CsvFile = BuehnenJahrbuchFunctionDataBuilder.FileName, Column = BuehnenJahrbuchFunctionDataBuilder.IdentityColumnName  }
            ]
         },
         new CsvColumn {
            Name = "Sort",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBSort, cultures)
         },
         new CsvColumn {
            Name = "PositionDescription",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a => a.BJBGenPos, cultures)
         },
         ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
         ExportHelper.CreateLastModifiedByCsvColumn(cultures)
      ];

      return file;
   }
}
