using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityResourceObject_C : ts_DataBase_C<ts_DataActivityResourceObject>
    {
        public ts_DataActivityResourceObject_C(TsDBA connection) : base(connection) { }
        /// <summary>The resource objects booked for the activity.</summary>
        public ts_DataActivityResourceObject_C(TsDBA connection, ts_DataActivity activity) : base(connection, new ByColumn("ActivityId", activity.ActivityId), null) { }
        /// <summary>The bookings of the resource object.</summary>
        public ts_DataActivityResourceObject_C(TsDBA connection, ts_DataResourceObject resourceObject) : base(connection, new ByColumn("ResourceObjectId", resourceObject.ResourceObjectId), null) { }

        /// <summary>Reads the resource objects and activities of the rows (each row reads its own on first use).</summary>
        public static void PreloadResourceObjects(System.Collections.Generic.IList<ts_DataActivityResourceObject> rows)
        {
            foreach (var row in rows) { _ = row.ResourceObject; _ = row.Activity; }
        }
    }
}
