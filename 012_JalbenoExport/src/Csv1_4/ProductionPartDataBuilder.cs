/*
 * Describes the CSV columns for ProductionChild records, each of which links a parent production
 * to a child production with a sort value. InitializeFunctions returns header names paired with
 * selectors that each read one value from a record. The ids and the sort value are passed through
 * unchanged, while the modification date and user go through ExportHelper formatting.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_4
{
    public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
    {
        /// <summary>
        /// Returns five name and selector pairs. The selectors are lambdas, so nothing is read from
        /// a record until one of them is invoked.
        /// </summary>
        override protected Tuple<String, Func<ProductionChild, Object>>[] InitializeFunctions()
        {
            return new[]
            {
                // P1
                new Tuple<String, Func<ProductionChild, object>>("ParentProductionId",
                    data => data.ParentProductionId),
           
                // P2
                new Tuple<String, Func<ProductionChild, object>>("ChildProductionId",
                    data => data.ChildProductionId),

                // P3
                new Tuple<String, Func<ProductionChild, object>>("Sort",
                    data => data.Sort),
     
                // P4
                new Tuple<String, Func<ProductionChild, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                
                // P5
                new Tuple<String, Func<ProductionChild, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified)),
            };
        }
    }

}
