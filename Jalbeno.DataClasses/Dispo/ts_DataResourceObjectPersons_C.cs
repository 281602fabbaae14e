/*
 * Loads the rows that link resource objects to persons: all of them, one by id, or those matching
 * one column whose value comes from a person, a resource object or a container.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectPersons_C : ts_DataBase_C<ts_DataResourceObjectPersons>
    {
        public ts_DataResourceObjectPersons_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceObjectPersons_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataResourceObjectPersons_C(TsDBA connection, Personal.ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
        /// <summary>
        /// Unlike the other filters, this one takes its value from the object's ID member and not
        /// from a named id property.
        /// </summary>
        public ts_DataResourceObjectPersons_C(TsDBA connection, ts_DataResourceObject resourceObject) : base(connection, new ByColumn("ResourceObjectId", resourceObject.ID), null) { }
        /// <summary>The copies of the container (costume) made for persons.</summary>
        public ts_DataResourceObjectPersons_C(TsDBA connection, ts_DataResourceContainer container) : base(connection, new ByColumn("ResourceContainerId", container.ResourceContainerId), null) { }
    }
}
