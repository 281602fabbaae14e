/*
 * Maps each ProductionChild record, which carries a parent and a child production id plus a sort
 * value, to export values by handing CsvDataBuilder five label and selector pairs from
 * InitializeFunctions.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class ProductionPartDataBuilder : CsvDataBuilder<ProductionChild>
{
    /// <summary>
    /// The declared size 5 must match the number of initializers or the code will not compile, so
    /// adding a field means changing both.
    /// </summary>
    protected override Tuple<string, Func<ProductionChild, object>>[] InitializeFunctions() =>
        new Tuple<string, Func<ProductionChild, object>>[5]
        {
            new Tuple<string, Func<ProductionChild, object>>("ParentProductionId",
                data => data.ParentProductionId),
            new Tuple<string, Func<ProductionChild, object>>("ChildProductionId",
                data => data.ChildProductionId),
            new Tuple<string, Func<ProductionChild, object>>("Sort",
                data => data.Sort),
            new Tuple<string, Func<ProductionChild, object>>("LastModifiedOn",
                data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new Tuple<string, Func<ProductionChild, object>>("LastModifiedBy",
                data => ExportHelper.GetUserName(data.UserModified))
        };
}
