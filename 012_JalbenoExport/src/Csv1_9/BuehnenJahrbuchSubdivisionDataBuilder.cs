/*
 * Writes subdivision records as bjbsubdevisions.csv and supplies its metadata. InitializeFunctions
 * reads seven values from each ts_DataBuehnenJahrbuchSubdivision, and GetMetaData lists the
 * matching columns with their types, localized captions and relations. Subdivisions sit between
 * forms and functions. Their FormId column refers to the form builder's file and identity column,
 * and the function builder uses this class's FileName and IdentityColumnName for its SubdivisionId
 * relation.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

using System;
using System.Globalization;

namespace Jalbeno.Export.Csv1_9;

public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>, ICsvMetaDataProvider
{
   /// <summary>
   /// The function builder reads this constant, so changing the file name also changes the relation
   /// target in the bjbfunctions.csv metadata.
   /// </summary>
   public const string FileName = "bjbsubdevisions.csv";
   public const string IdentityColumnName = "SubdivisionId";

   /// <summary>
   /// DisplayNumber is exported unchanged, and the metadata declares it as a String column, unlike
   /// the Int Sort column. The names here must match the column Names in GetMetaData, and the
   /// last-modified values go through ExportHelper.
   /// </summary>
   protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
   {
      return
      [
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>(IdentityColumnName, (data) => data.SubdivisionId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("FormId", (data) => data.FormId),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", (data) => data.Name),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", (data) => data.Sort),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber", (data) => data.DisplayNumber),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate( data.LastModified)),
         Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
      ];
   }

   /// <summary>
   /// Built the same way as in the other builders: a new CsvFile per call, with DisplayFormat set
   /// to Name. The file's localized names come from ts_DataBuehnenJahrbuchSubdivision_C, and the
   /// column names come from the properties of ts_DataBuehnenJahrbuchSubdivision.
   /// </summary>
   public CsvFile GetMetaData(params CultureInfo[] cultures)
   {
      var file = new CsvFile();
      file.Name = FileName;
      file.DisplayFormat = "Name";
      file.LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataBuehnenJahrbuchSubdivision_C), cultures);
      file.Columns =
      [
         new CsvColumn {
            // The identity column carries no localized names. FormId's relation uses the
            // BuehnenJahrbuchFormDataBuilder constants, so it follows any change to that builder's
            // file name or key name.
            Name = IdentityColumnName,
            DataType = CsvDataType.Int
         },
         new CsvColumn {
            Name = "FormId",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a => a.FormId, cultures),
            Relations = [
                 new CsvRelation { CsvFile = BuehnenJahrbuchFormDataBuilder.FileName, Column = BuehnenJahrbuchFormDataBuilder.IdentityColumnName }
            ]
         },
         new CsvColumn {
            Name = "Name",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a => a.Name, cultures)
         },
         new CsvColumn {
            Name = "Sort",
            DataType = CsvDataType.Int,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a => a.Sort, cultures)
         },
         new CsvColumn {
            Name = "DisplayNumber",
            DataType = CsvDataType.String,
            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataBuehnenJahrbuchSubdivision>(a => a.DisplayNumber, cultures)
         },
         ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
         ExportHelper.CreateLastModifiedByCsvColumn(cultures)
      ];

      return file;
   }
}
