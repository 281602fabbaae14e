/*
 * Loads resource containers, either all of them or one by key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Rows of ResourceContainers.
    /// </summary>
    public class ts_DataResourceContainer_C : ts_DataBase_C<ts_DataResourceContainer>
    {
        /// <summary>
        /// Holds all containers.
        /// </summary>
        public ts_DataResourceContainer_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceContainer_C(TsDBA connection, int resourceContainerId) : base(connection, resourceContainerId) { }
    }
}
