/*
 * Row of a travel that links a person, owner group and contract by key and keeps its steps in a
 * list that is filled on first use. On first access of TravelSteps the steps are queried once,
 * filtered on this travel's id; a new row starts with an empty list instead.
 * ts_DataTravel_C.LoadTravelSteps can hand in a list read for many travels at once through
 * SetTravelSteps, and then no query runs here.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>The travel of a person for a contract: its steps (journeys, stays) are ts_DataTravelStep (table Travels).</summary>
    [ts_Table("TravelId", "Travels", "Travel")]
    public class ts_DataTravel : ts_DataBase
    {
        /// <summary>
        /// Null until TravelSteps is first read or SetTravelSteps is called; after that the list is
        /// kept, so steps saved elsewhere later do not appear here.
        /// </summary>
        private List<ts_DataTravelStep> m_steps;

        public int TravelId => Get<int>("TravelId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);
        public ts_DataContract Contract => ts_evt.DataCache.GetLoadedRow<ts_DataContract_C, ts_DataContract>(Connection, ContractId);

        /// <summary>The steps of the travel, read on first use.</summary>
        public IList<ts_DataTravelStep> TravelSteps => m_steps ??= IsNew ? new List<ts_DataTravelStep>()
            : new ts_DataTravelStep_C(Connection ?? ts_evt.aktConnection, new TravelStepFilter { TravelIds = new[] { TravelId } }).ToList();

        /// <summary>
        /// A step whose type is not found in the cache counts as neither a journey nor a stay.
        /// </summary>
        public bool HasAnyJourneyTravelSteps => TravelSteps.Any(n => n.StepType?.IsJourney == true);
        public bool HasAnyOvernightStayTravelSteps => TravelSteps.Any(n => n.StepType?.IsOvernightStay == true);

        /// <summary>From the first step's start to the last step's end; null for a travel without steps.</summary>
        public DatePeriod? GetPeriodOfSteps()
            => TravelSteps.Count == 0 ? null : new DatePeriod(TravelSteps.Min(n => n.Period.Start), TravelSteps.Max(n => n.Period.End));

        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>
        /// Replaces the cached list as given, without a query.
        /// </summary>
        internal void SetTravelSteps(List<ts_DataTravelStep> steps) => m_steps = steps;
    }
}
