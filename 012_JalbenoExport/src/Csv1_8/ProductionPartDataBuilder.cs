/*
 * Describes the CSV columns for parent-child production links. Each entry pairs a column name with
 * a function that reads that column's value from one ProductionChild. The modification date goes
 * through the invariant long-date helper and the modifying user through the user-name helper.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
{
    protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ProductionChild, object>>[]
        {
            new("ParentProductionId", data => data.ParentProductionId),
            new("ChildProductionId", data => data.ChildProductionId),
            new("Sort", data => data.Sort),
            new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
        };
    }
}
