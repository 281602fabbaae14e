/*
 * Describes the CSV columns for ts_DataBuehnenJahrbuchSubdivision records through the column-name
 * and selector pairs that InitializeFunctions gives the CsvDataBuilder base. Five of the columns
 * copy a property of the same name straight through. The last two format LastModified with
 * ExportHelper.GetInvariantLongDate and resolve UserModified with ExportHelper.GetUserName.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
    /// <summary>
    /// The selectors for SubdivisionId, FormId, Name, Sort and DisplayNumber return the property
    /// values as object with no conversion of their own. Only the two audit columns apply a helper
    /// before the value is handed back.
    /// </summary>
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
    {
        #region Overrides of CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>

        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[] InitializeFunctions()
            => new Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>[]
            {
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("SubdivisionId",
                    data => data.SubdivisionId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("FormId", data => data.FormId),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Name", data => data.Name),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("Sort", data => data.Sort),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("DisplayNumber",
                    data => data.DisplayNumber),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataBuehnenJahrbuchSubdivision, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };

        #endregion
    }
}
