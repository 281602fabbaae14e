/*
 * Defines the CSV columns for person function records. Each column name is paired with a lambda
 * that reads one value from a ts_DataContract record, and the pairs go to the CsvDataBuilder base
 * through InitializeFunctions. The date and user columns are formatted through ExportHelper rather
 * than written raw.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
    {
        /// <summary>
        /// A new array is built on every call. FunctionId, Sort and PositionDescription come from
        /// the record's BJB-prefixed fields.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContract, object>>[] InitializeFunctions()
        {
            return new[]
            {
                // don't change these function because they were defined this way in the CRM export.
                Tuple.Create<string, Func<ts_DataContract, object>>("PersonId", data => data.PersonId),
                Tuple.Create<string, Func<ts_DataContract, object>>("FunctionId", data => data.BJBAufgabeNr),
                Tuple.Create<string, Func<ts_DataContract, object>>("Sort", data => data.BJBSort),
                Tuple.Create<string, Func<ts_DataContract, object>>("PositionDescription", data => data.BJBGenPos),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataContract, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
            };
        }
    }
}
