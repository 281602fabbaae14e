// ReSharper disable All
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
    /// <summary>
    /// Exportimplementierung für Preiskategorien in Spielplänen (Tabellenname: seatingplanpricecategories)
    /// </summary>
    public class SeatingPlanPriceCategoryDataBuilder : CsvDataBuilder<ts_DataSeatingPlan_PriceCategory>, ICsvMetaDataProvider
    {
        /// <summary>
        /// File name reported as CsvFile.Name for the table linking seating plans to price
        /// categories.
        /// </summary>
        public const string FileName = "seatingplanpricecategories.csv";
        /// <summary>
        /// Key column header, used as the first tuple in InitializeFunctions and as the first
        /// column and part of DisplayFormat in GetMetaData.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanPriceCategoryId";

        /// <summary>
        /// Only four tuples are written, all read from one ts_DataSeatingPlan_PriceCategory: the
        /// row's own id, the seating plan id, and the two modification fields. Their order matches
        /// the columns in GetMetaData.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] InitializeFunctions()
        {
            // No value here passes through ConvertLineBreaks, because none of the columns is free
            // text.
            return new[]
            {  
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>(IdentityColumnName, data => data.SeatingPlanPriceCategoryId),
                // WICHTIG: . Bei den Methoden und den Properties auf die richtige groß bzw. Kleinschreibung achten. 
                // Der Export ist Case sensitiver als der übrige Code.
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("SeatingPlanId", data => data.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedBy", data => data.UserModified.GetUserName())   
            };
        }

        /// <summary>
        /// Unlike the other builders, the file-level localized names come from the SeatingPlanId
        /// property rather than from a type. The file and its SeatingPlanId column therefore get
        /// the same localized names.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat refers to SeatingPlanId and the identity column, both among the
            // columns written here.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[SeatingPlanId][" + IdentityColumnName + "]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(b => b.SeatingPlanId, cultures),
                Columns = new[]
                        {
                            new CsvColumn
                            {
                                // The identity column has only a name and a type, although
                                // DisplayFormat refers to it.
                                Name = IdentityColumnName,
                                DataType = CsvDataType.Int,
                            },

                            new CsvColumn
                            {
                                Name = "SeatingPlanId",
                                DataType = CsvDataType.Int,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.SeatingPlanId, cultures),
                                Relations =
                                    new[]
                                    {
                                        new CsvRelation { CsvFile = SeatingPlansDataBuilder.FileName, Column = SeatingPlansDataBuilder.IdentityColumnName }
                                    }
                            },

                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        }
            };

            // Each call returns a new CsvFile instance.
            return csvFile;
        }
    }
}
