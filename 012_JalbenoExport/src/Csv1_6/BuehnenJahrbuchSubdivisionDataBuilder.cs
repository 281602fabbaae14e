/*
 * Defines the column table that CsvDataBuilder uses for ts_DataBuehnenJahrbuchSubdivision records.
 * InitializeFunctions returns seven name-and-accessor pairs: five copy fields directly and two
 * format the modification stamp through ExportHelper.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
    {
        /// <summary>
        /// A new array is built on every call, so callers of this method never share one table
        /// instance.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[] {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("SubdivisionId", (data) => data.SubdivisionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("FormId", (data) => data.FormId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", (data) => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", (data) => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber", (data) => data.DisplayNumber),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
