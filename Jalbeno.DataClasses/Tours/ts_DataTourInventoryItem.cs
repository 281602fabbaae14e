/*
 * Holds one object brought on a tour: its date, amount, parts and note, plus the keys of the
 * object, the case it travels in and the tour. Each related row is looked up in the shared data
 * cache on every read. The owner's contract is found through the tour's memberships.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>An object (instrument, case, ...) taken on a tour (table ToursInventoryItems).</summary>
    [ts_Table("Id", "ToursInventoryItems", "ToursInventoryItem")]
    public class ts_DataTourInventoryItem : ts_DataBase
    {
        public int TourInventoryItemId => Get<int>("Id");
        public int TourId { get => Get<int>("TourId"); set => Set("TourId", value); }
        /// <summary>
        /// The setter drops the time part, so only the calendar day is stored.
        /// </summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public int Amount { get => Get<int>("Amount"); set => Set("Amount", value); }
        public int? Parts { get => Get<int?>("Parts"); set => Set("Parts", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int? ResourceObjectId { get => Get<int?>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public ts_DataResourceObject ResourceObject => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceObject_C, ts_DataResourceObject>(ResourceObjectId);
        /// <summary>The case the object travels in, if any.</summary>
        public int? CaseResourceObjectId { get => Get<int?>("CaseResourceObjectId"); set => Set("CaseResourceObjectId", value); }
        /// <summary>
        /// The key is looked up among all resource objects, and the result is cast to a case
        /// object. A key that names some other kind of object therefore gives null.
        /// </summary>
        public ts_DataCaseResourceObject CaseResourceObject => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceObject_C, ts_DataResourceObject>(CaseResourceObjectId) as ts_DataCaseResourceObject;
        /// <summary>The contract of the person the object belongs to on the tour (its owner's membership), if any.</summary>
        public ts_DataContract Contract
        {
            get
            {
                // This is null when no resource object is found for the key.
                var personId = ResourceObject?.PersonId;
                var tour = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTour_C, ts_DataTour>(TourId);
                // It takes the first membership of the tour whose contract belongs to the object's
                // person. It gives null when there is no person, no tour or no such membership.
                return personId == null || tour == null ? null : System.Linq.Enumerable.FirstOrDefault(tour.TourContracts, n => n.Contract?.PersonId == personId)?.Contract;
            }
        }
    }
}
