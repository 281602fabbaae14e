/*
 * Loads the rows that link resources to containers, either all of them or those matching one
 * column. Passing a container filters on its ResourceContainerId and gives its parts. Passing a
 * resource filters on its ResourceId and gives the containers it belongs to.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceInContainer_C : ts_DataBase_C<ts_DataResourceInContainer>
    {
        public ts_DataResourceInContainer_C(TsDBA connection) : base(connection) { }
        /// <summary>The parts of the container.</summary>
        public ts_DataResourceInContainer_C(TsDBA connection, ts_DataResourceContainer container) : base(connection, new ByColumn("ResourceContainerId", container.ResourceContainerId), null) { }
        /// <summary>The containers the resource is part of.</summary>
        public ts_DataResourceInContainer_C(TsDBA connection, ts_DataResource resource) : base(connection, new ByColumn("ResourceId", resource.ResourceId), null) { }
    }
}
