using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityDetail_C : ts_DataBase_C<ts_DataActivityDetail>
    {
        public ts_DataActivityDetail_C(TsDBA connection, int activityId) : base(connection, activityId) { }
    }
}
