/*
 * Exports the link between persons and functions: each ts_DataContract becomes one row holding a
 * person id, the function id taken from BJBAufgabeNr, a sort value from BJBSort and a position
 * description from BJBGenPos. InitializeFunctions gives the column values in output order and
 * GetMetaData describes the same columns. It adds relations from PersonId to persons.csv and from
 * FunctionId to the function export's file and key.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
  public class BuehnenJahrbuchPersonsFunctionsDataBuilder :CsvDataBuilder<ts_DataContract>,ICsvMetaDataProvider
  {
    /// <summary>
    /// Only a file name is published. Unlike the other builders there is no IdentityColumnName, and
    /// the metadata sets no DisplayFormat.
    /// </summary>
    public const String FileName = "bjbpersonsfunctions.csv";
    protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
    {
      return new[]{
             Tuple.Create<string, Func<ts_DataContract, object>>("PersonId",data => data.PersonId),
             Tuple.Create<string,Func<ts_DataContract,object>>("FunctionId",data=>data.BJBAufgabeNr),
             Tuple.Create<string,Func<ts_DataContract,object>>("Sort", data=>data.BJBSort),
             Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
             Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
      };
    }

    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) {
        // The file-level localized names are taken from the BJBPersonNr property instead of from a
        // type, as the other builders do.
        var file = new CsvFile()
                  {
                    Name = FileName,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(c=>c.BJBPersonNr,cultures),
                    Columns = new CsvColumn[] {
                      new CsvColumn() {
                        // The persons.csv target is a literal, not a constant from another
                        // builder, so it has to match that file's name and key column by hand.
                        Name = "PersonId", DataType = CsvDataType.Int,
                        LocalizedNames=ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a=>a.PersonId,cultures),
                        Relations = new CsvRelation[] {
                          new CsvRelation(){ CsvFile="persons.csv", Column="PersonId"}
                        }},
                      new CsvColumn() {
                        Name = "FunctionId", DataType = CsvDataType.Int,
                        LocalizedNames=ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a=>a.BJBAufgabeNr,cultures),
                        Relations = new CsvRelation[] {
                          new CsvRelation(){ CsvFile=BuehnenJahrbuchFunctionDataBuilder.FileName, Column=BuehnenJahrbuchFunctionDataBuilder.IdentityColumnName}
                        }},
                      new CsvColumn() {
                        Name = "Sort", DataType = CsvDataType.Int,
                        LocalizedNames=ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a=>a.BJBSort,cultures)},
                      new CsvColumn() {
                        Name = "PositionDescription", DataType = CsvDataType.String,
                        LocalizedNames=ExportHelper.CreateLocalizedNamesForProperty<ts_DataContract>(a=>a.BJBGenPos,cultures)},
                      ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    }
                  };
      return file;
    }
  }
}
