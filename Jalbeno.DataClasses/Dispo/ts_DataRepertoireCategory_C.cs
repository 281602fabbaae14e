/*
 * Loads repertoire categories, either all of them or one by key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Rows of RepertoireCategories.
    /// </summary>
    public class ts_DataRepertoireCategory_C : ts_DataBase_C<ts_DataRepertoireCategory>
    {
        /// <summary>
        /// Holds all categories.
        /// </summary>
        public ts_DataRepertoireCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataRepertoireCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
