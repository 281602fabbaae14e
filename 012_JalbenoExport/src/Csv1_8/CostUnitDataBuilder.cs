/*
 * Defines the CSV columns for cost units, pairing each column name with a selector over one
 * ts_DataCostUnit and returning the pairs from InitializeFunctions for the CsvDataBuilder base.
 * Most columns copy a field. The two booking dates and the modification date go through
 * ExportHelper.GetInvariantLongDate, and the production link is reduced to a single id.
 */
using System;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class CostUnitDataBuilder : CsvDataBuilder<ts_DataCostUnit>
    {
        protected override Tuple<string, Func<ts_DataCostUnit, object>>[] InitializeFunctions()
        {
            return new[]
            {
                // don't change these function because they were defined this way in the CRM export
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("CostUnitId", costUnit => costUnit.CostUnitId),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("Number", costUnit => costUnit.Number),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("Description", costUnit => costUnit.Description),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("ProductionId", costUnit => ExportHelper.GetStringValue<int>(costUnit.Productions.FirstOrDefault()?.ProductionId)),
                // the CRM export did not include the CostUnit.CostUnitClassification.

                Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableFrom", costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableFrom)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("BookableTo", costUnit => ExportHelper.GetInvariantLongDate(costUnit.BookableTo)),
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)), 
                Tuple.Create<string, Func<ts_DataCostUnit, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)), 
            };
        }
    }
}
