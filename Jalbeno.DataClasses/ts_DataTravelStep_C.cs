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

        /// <summary>
        /// Gives each step its image: the check-out image once checked out, else the check-in image once checked in,
        /// else the image of its step type and booking status (key: the two enum names joined), none if there is none.
        /// </summary>
        public void SetImages(System.Collections.Generic.IDictionary<string, System.Drawing.Image> images, System.Drawing.Image checkInImage, System.Drawing.Image checkOutImage)
        {
            foreach (var step in this)
                step.Image = step.IsCheckedout ? checkOutImage
                    : step.IsCheckedin ? checkInImage
                    : step.StepType != null && step.BookingStatus != null && images.TryGetValue(string.Concat(step.StepType.TravelStep, step.BookingStatus.Status), out var image) ? image : null;
        }

        /// <summary>Reads the travels of the steps at once; each step keeps its own.</summary>
        public void LoadTravels()
        {
            if (Count == 0) return;
            var travels = new ts_DataTravel_C(this[0].Connection ?? ts_evt.aktConnection, this.Select(n => n.TravelId).Distinct()).ToDictionary(n => n.TravelId);
            foreach (var step in this)
                step.LoadedTravel = travels.TryGetValue(step.TravelId, out var travel) ? travel : null;
        }
    }
}
