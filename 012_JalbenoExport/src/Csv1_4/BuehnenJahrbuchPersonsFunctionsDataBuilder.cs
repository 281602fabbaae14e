/*
 * Defines the CSV columns for person function records of type ts_DataContract by handing the
 * CsvDataBuilder base an array of column-name and selector pairs. Each selector reads one field
 * from a record. The two audit columns pass the modification timestamp through
 * ExportHelper.GetInvariantLongDate and the modifying user through ExportHelper.GetUserName rather
 * than exporting the raw values.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
    /// <summary>
    /// Three column names differ from the properties they read: FunctionId, Sort and
    /// PositionDescription come from BJBAufgabeNr, BJBSort and BJBGenPos.
    /// </summary>
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
    {
        #region Overrides of CsvDataBuilder<ts_DataContract>

        /// <inheritdoc />
        protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
            => new Tuple<string, Func<ts_DataContract, object>>[]
            {
                Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", data => data.PersonId),
                Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", data => data.BJBAufgabeNr),
                Tuple.Create<string, Func<ts_DataContract, object>>("Sort", data => data.BJBSort),
                Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };

        #endregion
    }
}
