using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravel_C : ts_DataBase_C<ts_DataTravel>
    {
        public ts_DataTravel_C(TsDBA connection, int travelId) : base(connection, travelId) { }
        public ts_DataTravel_C(TsDBA connection, System.Collections.Generic.IEnumerable<int> travelIds) : base(connection, travelIds) { }
    }
}
