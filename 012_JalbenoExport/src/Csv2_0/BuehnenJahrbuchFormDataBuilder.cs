/*
 * Exports form records, one row per ts_DataBuehnenJahrbuchForm, with each form linked to a
 * department. InitializeFunctions supplies the column values in output order and GetMetaData
 * describes the same columns. The DepartmentId column carries a relation to the department file
 * and its key column through that builder's public constants, so renaming either constant there
 * updates this link without further edits.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
  public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>,ICsvMetaDataProvider
  {
    public const String FileName = "bjbforms.csv";
    public const string IdentityColumnName = "FormId";
    
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
    {
      // The exported Sort column is filled from OrderIndex, not from a property called Sort. Its
      // localized names are also taken from OrderIndex, so a rename of OrderIndex has to be made
      // in both places.
      return new[]
             { 
               Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(IdentityColumnName, data => data.FormId),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchForm,object>>("DepartmentId",data=>data.DepartmentId),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchForm,object>>("Name", data=>data.Name),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchForm,object>>("Sort", data=>data.OrderIndex),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchForm,object>>("DisplayName",data=>data.DisplayName),
               Tuple.Create<string,Func<ts_DataBuehnenJahrbuchForm,object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified)),
             };
    }

    /// <summary>
    /// Unlike the selectors, the metadata needs no record and depends only on the cultures passed
    /// in.
    /// </summary>
    public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures) {
        // For example, a form whose DepartmentId is 3 refers to the row of bjbdepartments.csv
        // whose DepartmentId is 3.
        var file = new CsvFile()
                   {
                     Name = FileName,
                     DisplayFormat = "Name",
                     LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataBuehnenJahrbuchForm_C), cultures),
                     Columns = new CsvColumn[]
                      {
                        new CsvColumn() {Name = IdentityColumnName,DataType = CsvDataType.Int},
                        new CsvColumn() {
                          Name = "DepartmentId",DataType=CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a=>a.DepartmentId,cultures),
                          Relations=new CsvRelation[]{ 
                            new CsvRelation(){CsvFile=BuehnenJahrbuchDepartmentDataBuilder.FileName,Column=BuehnenJahrbuchDepartmentDataBuilder.IdentityColumnName},
                          }},
                        new CsvColumn() {
                          Name = "Name",DataType = CsvDataType.String,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a=>a.Name,cultures)},
                        new CsvColumn() {
                          Name = "Sort",DataType = CsvDataType.Int,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a=>a.OrderIndex,cultures)},
                        new CsvColumn() {
                          Name = "DisplayName",DataType = CsvDataType.String,
                          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchForm>(a=>a.DisplayName,cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                      }
                   };
      return file;
    }
  }
}
