/*
 * Describes the CSV export of links between seating plans and price categories.
 * InitializeFunctions pairs each column name with a selector that reads its value from a
 * ts_DataSeatingPlan_PriceCategory row. GetMetaData declares the same four columns with their
 * types, localized names and a relation to the seating plan file. Both lists must use the same
 * column names, so the constants serve both.
 */
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using System.Linq.Expressions;

namespace Jalbeno.Export.Csv2_0 {
    public class SeatingPlanPriceCategoryDataBuilder : CsvDataBuilder<ts_DataSeatingPlan_PriceCategory>, ICsvMetaDataProvider {
        public const string FileName = "seatingplanpricecategories.csv";
        /// <summary>
        /// Shared by the identity selector and the identity metadata column, so the two cannot
        /// drift apart.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanPriceCategoryId";

        protected override Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] InitializeFunctions()
        {
            // Each tuple is a column name and the selector for its value, and the names match the
            // columns declared in GetMetaData. LastModifiedOn is written through
            // GetInvariantLongDate rather than as the raw value.
            return new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] {
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>(IdentityColumnName, x => x.SeatingPlanPriceCategoryId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("SeatingPlanId", data => data.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("PriceCategoryId", data => data.PriceCategoryId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
            };
        }



        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat puts two column names in brackets: the seating plan id, then the
            // identity column.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[SeatingPlanId][" + IdentityColumnName + "]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(b => b.SeatingPlanId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int,
                    },
                    new CsvColumn
                    {
                        Name = "SeatingPlanId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.SeatingPlanId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation {CsvFile = SeatingPlansDataBuilder.FileName, Column = SeatingPlansDataBuilder.IdentityColumnName},
                        }
                    },
                    new CsvColumn
                    {
                        Name = "PriceCategoryId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.PriceCategoryId, cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
