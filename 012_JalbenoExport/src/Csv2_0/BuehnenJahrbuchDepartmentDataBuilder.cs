/*
 * Exports department records, one row per ts_DataBuehnenJahrbuchDepartment. InitializeFunctions
 * lists column name and value selector pairs in output order. GetMetaData returns a CsvFile that
 * describes the same columns with data types and names localized for the requested cultures, so
 * the two lists have to be changed together.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv2_0
{
  public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>,ICsvMetaDataProvider
  {
    public const String FileName = "bjbdepartments.csv";
    /// <summary>
    /// The form builder's DepartmentId relation refers to this constant and to FileName, so
    /// renaming either also changes where that relation points.
    /// </summary>
    public const string IdentityColumnName = "DepartmentId";
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
    {
      // Name and Sort are returned unchanged. Only LastModifiedOn is formatted, by
      // GetInvariantLongDate.
      return new[]
             {
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(IdentityColumnName, data => data.DepartmentId),
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name",data=>data.Name),
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort",data=>data.Sort),
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified)),
             };
    }

    public CsvFile GetMetaData(params CultureInfo[] cultures) {
       // The file's localized names come from the ts_DataBuehnenJahrbuchDepartment_C type. The
       // column names come from the matching properties, and the closing LastModifiedOn column
       // comes from a shared helper instead of being built inline.
       var file = new CsvFile()
                  {
                    Name = FileName,
                    DisplayFormat = "Name",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataBuehnenJahrbuchDepartment_C), cultures),
                    Columns = new CsvColumn[]
                      {
                        new CsvColumn() {Name = IdentityColumnName,DataType = CsvDataType.Int},
                        new CsvColumn() {
                          Name = "Name",DataType = CsvDataType.String,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(a=>a.Name,cultures)},
                        new CsvColumn() {
                          Name = "Sort",DataType = CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchDepartment>(a=>a.Sort,cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                      }
                  };
      return file;
    }
  }
}
