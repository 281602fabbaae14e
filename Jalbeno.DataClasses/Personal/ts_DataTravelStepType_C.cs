/*
 * Binds travel step types to the generic base; the second constructor hands a travel step type key
 * on to it.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataTravelStepType_C : ts_DataBase_C<ts_DataTravelStepType>
    {
        public ts_DataTravelStepType_C(TsDBA connection) : base(connection) { }
        public ts_DataTravelStepType_C(TsDBA connection, int travelStepTypeId) : base(connection, travelStepTypeId) { }
    }
}
