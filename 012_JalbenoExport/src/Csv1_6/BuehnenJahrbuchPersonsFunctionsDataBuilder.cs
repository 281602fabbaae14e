/*
 * Describes the CSV columns for ts_DataContract records by overriding InitializeFunctions. Each
 * entry pairs a column name with a lambda that reads one value from a record, and the
 * CsvDataBuilder base receives the resulting table.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
    {
        /// <summary>
        /// Several column names differ from the property names they read: FunctionId reads
        /// BJBAufgabeNr, Sort reads BJBSort and PositionDescription reads BJBGenPos.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContract, Object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<ts_DataContract, Object>>[] {
                Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", (data) => data.PersonId),
                Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", (data) => data.BJBAufgabeNr),
                Tuple.Create<string, Func<ts_DataContract, object>>("Sort", (data) => data.BJBSort),
                Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", (data) => data.BJBGenPos),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}
