/*
 * A collection of contract tracking statuses over ts_DataBase_C. The data cache uses it when
 * ts_DataPersContractTracking looks up its status.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataContractTrackingStatus_C : ts_DataBase_C<ts_DataContractTrackingStatus>
    {
        public ts_DataContractTrackingStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataContractTrackingStatus_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
