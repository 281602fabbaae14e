using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravelStep_C : ts_DataBase_C<ts_DataTravelStep>
    {
        public ts_DataTravelStep_C(TsDBA connection, int travelStepId) : base(connection, travelStepId) { }

        public ts_DataTravelStep_C(TsDBA connection, TravelStepFilter filter) : base(connection, filter, null)
        {
            if (filter?.PreloadContractsAndPersons == true && Count > 0)
            {
                var travels = new ts_DataTravel_C(connection, this.Select(n => n.TravelId).Distinct());
                ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataPerson_C, ts_DataPerson>(travels.Select(n => n.PersonId).Distinct());
            }
        }
    }
}
