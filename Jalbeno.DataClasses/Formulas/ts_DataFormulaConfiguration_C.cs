/*
 * Loads formula configuration rows through a connection, either all of them or the row of one id.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Formulas
{
    public class ts_DataFormulaConfiguration_C : ts_DataBase_C<ts_DataFormulaConfiguration>
    {
        public ts_DataFormulaConfiguration_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// With this (connection, int) constructor, DataCache reads an uncached key on its own
        /// instead of the whole table.
        /// </summary>
        public ts_DataFormulaConfiguration_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
