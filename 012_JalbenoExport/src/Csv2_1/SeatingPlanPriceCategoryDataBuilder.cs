/*
 * Builds the CSV export that links seating plans to price categories. One method maps each record
 * to four column values. The other publishes the matching column metadata: data types, localized
 * labels and a relation from the plan id back to the seating plans file. Both arrays list the same
 * headers in the same order, so rows and metadata line up. The identity column name constant is
 * shared between them.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
    public class SeatingPlanPriceCategoryDataBuilder : CsvDataBuilder<ts_DataSeatingPlan_PriceCategory>, ICsvMetaDataProvider
    {
        public const string FileName = "seatingplanpricecategories.csv";
        /// <summary>
        /// Serves as the first value header, the first metadata column and part of the display
        /// format, so renaming it changes all three together.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanPriceCategoryId";

        /// <summary>
        /// Each tuple pairs a header with a selector that is applied to one record. The last
        /// modified value is passed through ExportHelper.GetInvariantLongDate rather than written
        /// as a raw DateTime.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] InitializeFunctions()
        {
            return new[]
                {
                    new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>(IdentityColumnName, data => data.SeatingPlanPriceCategoryId),
                    new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("SeatingPlanId", data => data.SeatingPlanId),
                    new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("PriceCategoryId", data => data.PriceCategoryId),
                    new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
                };
        }

        #region ICsvMetaDataProvider Members

        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The display format puts two columns in brackets: the parent plan id first, then this
            // row's own id. The file-level label comes from the SeatingPlanId property. The
            // relation names SeatingPlansDataBuilder.FileName and its SeatingPlanId column, so
            // renaming that file constant also updates this link.
            var result = new CsvFile
                {
                    Name = FileName,
                    DisplayFormat = "[SeatingPlanId][" + IdentityColumnName + "]",
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(b => b.SeatingPlanId, cultures),
                    Columns = new[] {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn { Name = "SeatingPlanId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.SeatingPlanId, cultures), Relations = new[] { new CsvRelation { CsvFile = SeatingPlansDataBuilder.FileName, Column = "SeatingPlanId" } }},
                    new CsvColumn { Name = "PriceCategoryId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.PriceCategoryId, cultures) },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
                };

            return result;
        }

        #endregion

    }
}
