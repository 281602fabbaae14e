/*
 * Exports function records, one row per ts_DataBuehnenJahrbuchFunction, each tied to a subdivision
 * by SubdivisionId. InitializeFunctions lists column names with selectors in output order, and
 * GetMetaData returns the matching column description with types, localized names and relations.
 * The file name and key column are public constants so that the persons-functions export can point
 * its FunctionId relation here.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
  public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>,ICsvMetaDataProvider
  {
    public const String FileName = "bjbfunctions.csv";
    /// <summary>
    /// The persons-functions export uses this name as the target column of its FunctionId relation.
    /// </summary>
    public const string IdentityColumnName = "FunctionId";
    
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
    {
      // SortByGender holds a bool that ConvertBoolToString converts before export. The metadata
      // declares that column as Int.
      return new[]
             { 
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(IdentityColumnName, data => data.FunctionId),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchFunction,object>>("SubdivisionId",data=>data.SubdivisionId),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchFunction,object>>("Name", data=>data.Name),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchFunction,object>>("Sort", data=>data.Sort),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchFunction,object>>("SortByGender", data=>ExportHelper.ConvertBoolToString(data.SortByGender)),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchFunction,object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified)),
             };
    }
    
    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) {
        // The SubdivisionId relation names its target file and column as string literals, not
        // through another builder's constants. They must therefore be kept equal by hand to the
        // name of the file that holds the subdivisions and to its key column.
        var file = new CsvFile()
                   {
                     Name = FileName,
                     DisplayFormat = "Name",
                     LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataBuehnenJahrbuchFunction_C), cultures),
                     Columns = new CsvColumn[]
                      {
                        new CsvColumn() {Name = IdentityColumnName,DataType = CsvDataType.Int},
                        new CsvColumn() {
                          Name = "SubdivisionId",DataType=CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a=>a.SubdivisionId,cultures),
                          Relations=new CsvRelation[]{
                            new CsvRelation(){CsvFile="bjbsubdevisions.csv",Column="SubdivisionId"}
                          }},
                        new CsvColumn() {
                          Name = "Name",DataType = CsvDataType.String,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a=>a.Name,cultures)},
                        new CsvColumn() {
                          Name = "Sort",DataType = CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a=>a.Sort,cultures)},
                        new CsvColumn() {
                          Name = "SortByGender",DataType = CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchFunction>(a=>a.SortByGender,cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                      }
                   };
      return file;
    }
  }
}
