/*
 * Maps each ProductionChild record to five named values for CSV export through the CsvDataBuilder
 * base: the parent and child production ids, the sort value, and the last-change date and user.
 * The date and user are passed through ExportHelper.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
{
    protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions()
    {
        // Each tuple pairs a name string with a function that reads one value from a single
        // record. The ids and Sort are returned as they are, boxed to object, with no formatting.
        return new Tuple<string, Func<ProductionChild, object>>[]
        {
            new Tuple<string, Func<ProductionChild, object>>(
                "ParentProductionId",
                data => data.ParentProductionId)
            ,
            new Tuple<string, Func<ProductionChild, object>>(
                "ChildProductionId",
                data => data.ChildProductionId)
            ,
            new Tuple<string, Func<ProductionChild, object>>(
                "Sort",
                data => data.Sort)
            ,
            new Tuple<string, Func<ProductionChild, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
            ,
            new Tuple<string, Func<ProductionChild, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            ,
        };
    }
}
