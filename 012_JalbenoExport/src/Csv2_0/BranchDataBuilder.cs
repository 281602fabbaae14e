/*
 * Exports main-genre records as the branches CSV file. InitializeFunctions pairs each column name
 * with a selector that reads one value from a ts_DataMainGenre, and GetMetaData describes those
 * same columns with types and names localized for the given cultures.
 */
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv2_0 {
  public class BranchDataBuilder :CsvDataBuilder<ts_DataMainGenre>,ICsvMetaDataProvider {
    public const string FileName="branches.csv";
    /// <summary>
    /// The BranchId value comes from MainGenreId, so the exported branch key is the main genre's
    /// id.
    /// </summary>
    public const string IdentityColumnName="BranchId";

    protected override Tuple<string, Func<ts_DataMainGenre, object>>[] InitializeFunctions() {
      // The order of the entries sets the column order. Name is passed through ConvertLineBreaks
      // and LastModifiedOn is formatted by GetInvariantLongDate before export.
      return new[]{
        new Tuple<string, Func<ts_DataMainGenre, object>>(IdentityColumnName, data => data.MainGenreId),
        Tuple.Create<string, Func<ts_DataMainGenre, object>>("Name",data=>ExportHelper.ConvertLineBreaks(data.Name)),
        Tuple.Create<string, Func<ts_DataMainGenre, object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified)),
      };
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures) {
       var file=new CsvFile(){
         Name=FileName,
         DisplayFormat="Name",
         LocalizedNames=ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataMainGenre_C),cultures),
         Columns = new CsvColumn[] {
           new CsvColumn(){Name=IdentityColumnName,DataType=CsvDataType.Int},
           new CsvColumn(){
             Name="Name",DataType=CsvDataType.String,
             LocalizedNames=ExportHelper.CreateLocalizedNamesForProperty<ts_DataMainGenre>(a=>a.Name,cultures)},
             ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
         }
       };
      return file;
    }
  }
}
