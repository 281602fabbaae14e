/*
 * Produces ProjectsFestivals.csv from ts_DataProductionSet rows, exporting ProductionSetId under
 * the header ProjectFestivalId together with Name, StartDate, EndDate and LastModifiedOn.
 * InitializeFunctions returns the accessors, and GetMetaData returns the matching column
 * descriptions in the same order, with StartDate and EndDate declared as DateTime. FileName and
 * IdentityColumnName are public constants that ProductionSetItemDataBuilder uses for its
 * ProjectFestivalId relation, so changing them moves that link with them. The file-level labels
 * come from the ts_DataProductionSet_C type rather than from a property selector.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Exports Project Festivals data as back office csv file version 2_0
    /// </summary>
    public class ProductionSetDataBuilder : CsvDataBuilder<ts_DataProductionSet>, ICsvMetaDataProvider
    {
        #region
        /// <summary>
        /// This name uses mixed case, unlike the other file names in this namespace. It is passed
        /// through unchanged as the metadata Name and as the relation target in
        /// ProductionSetItemDataBuilder.
        /// </summary>
        public const string FileName = "ProjectsFestivals.csv";
        /// <summary>
        /// The header differs from the ProductionSetId property that fills it. This constant is the
        /// only link between the two, both in InitializeFunctions and in the relation from item
        /// rows.
        /// </summary>
        public const string IdentityColumnName = "ProjectFestivalId";
        #endregion

        /// <summary>
        /// Creates the columns of csv file. Each column has: name, expression.
        /// </summary>
        protected override Tuple<string, Func<ts_DataProductionSet, object>>[] InitializeFunctions()
        {
            // Unlike the other builders in this namespace, StartDate, EndDate and LastModified are
            // all returned as raw property values with no GetInvariantLongDate call. Their text
            // form is therefore left to whatever turns the returned object into a cell.
            return new[]
                   {
                       new Tuple<string, Func<ts_DataProductionSet, object>>(IdentityColumnName
                                                                                    , data => data.ProductionSetId),
                       new Tuple<string, Func<ts_DataProductionSet, object>>("Name", 
                                                                                    data => data.Name),
                       new Tuple<string, Func<ts_DataProductionSet, object>>("StartDate"
                                                                                    , data => data.StartDate),
                       new Tuple<string, Func<ts_DataProductionSet, object>>("EndDate",
                                                                                    data => data.EndDate),                       
                       new Tuple<string, Func<ts_DataProductionSet, object>>("LastModifiedOn",
                                                                                    data =>
                                                                                        data.LastModified                                                                                    )
                   };
        }

        /// <summary>
        /// Unlike the identity column in ProductionFieldTypesDataBuilder, the identity column here
        /// gets its own LocalizedNames, taken from ProductionSetId.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column in brackets, so renaming that column means
            // updating this string as well. The file labels are built from
            // typeof(ts_DataProductionSet_C) through CreateLocalizedNamesForType. The last column
            // comes from the shared CreateLastModifiedOnCsvColumn helper.
            return new CsvFile
                   {
                       Name = FileName,
                       DisplayFormat = "[Name]",
                       LocalizedNames =
                            ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataProductionSet_C)
                           ,cultures),
                       Columns = new[]
                                 {
                                     new CsvColumn{Name = IdentityColumnName, DataType = CsvDataType.Int
                                         , LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
                                                a => a.ProductionSetId,cultures)
                                     },
                                     
                                     new CsvColumn
                                     {
                                         Name = "Name",
                                         DataType = CsvDataType.String,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
                                                 a => a.Name, cultures)
                                     },
                                     new CsvColumn
                                     {
                                         Name = "StartDate",
                                         DataType =  CsvDataType.DateTime,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
                                                 a => a.StartDate, cultures),
                                     },
									 new CsvColumn
                                     {
                                         Name = "EndDate",
                                         DataType =  CsvDataType.DateTime,
                                         LocalizedNames =
                                             ExportHelper.CreateLocalizedNamesForProperty<ts_DataProductionSet>(
                                                 a => a.EndDate, cultures),
                                     },
                                     ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                                 }
					};
        }

    }
}
