/*
 * Defines the CSV 1.5 columns for ProductionChild records, which link a parent production to a
 * child production with a sort value. The class only supplies pairs of a header name and a
 * function that reads one value from a record. Applying those pairs is left to the inherited
 * CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
    {
        protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
        {
            // The size 3 + 2 must equal the number of initializers, five here, or the code will
            // not compile, so adding a column means raising one term. The last two entries format
            // the audit fields through ExportHelper instead of returning them raw.
            return new Tuple<string, Func<ProductionChild, object>>[3 + 2]
            {
                Tuple.Create<string, Func<ProductionChild, object>>("ParentProductionId", (ProductionChild data) => data.ParentProductionId),
                Tuple.Create<string, Func<ProductionChild, object>>("ChildProductionId", (ProductionChild data) => data.ChildProductionId),
                Tuple.Create<string, Func<ProductionChild, object>>("Sort", (ProductionChild data) => data.Sort),
                Tuple.Create<string, Func<ProductionChild, object>>("LastModifiedOn", (ProductionChild data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ProductionChild, object>>("LastModifiedBy", (ProductionChild data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
