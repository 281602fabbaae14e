using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>Selects travel steps by the period they overlap, the traveller, travel, parent step, type and booking state.</summary>
    public class TravelStepFilter : ts_DataFilter
    {
        public Zeitraum? Period { get; set; }
        /// <summary>The person travelling (the travel's person).</summary>
        public ts_DataPerson Person { get; set; }
        public IEnumerable<int> TravelIds { get; set; }
        public IEnumerable<int> ParentStepIds { get; set; }
        /// <summary>Keys of step types; all when null or empty.</summary>
        public IEnumerable<int> TravelStepTypeIds { get; set; }
        /// <summary>Booking states; all when null or empty.</summary>
        public IEnumerable<TravelBookingStatus> BookingStatusIds { get; set; }
        /// <summary>Reads the persons of the steps' travels into the cache at once.</summary>
        public bool PreloadContractsAndPersons { get; set; }
        /// <summary>Steps of travels whose contract is engaged for the production (or for one of its roles).</summary>
        public Dispo.ts_DataProduction ContractProduction { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (Period is Zeitraum p)
            {
                q.Where($"{q.C("Start")} <= {q.P(p.End.Date)}");
                q.Where($"COALESCE({q.C("End")}, {q.C("Start")}) >= {q.P(p.Start.Date)}");
            }
            if (Person != null)
                q.Where($"{q.C("TravelId")} IN (SELECT {q.C("TravelId", "Travels", "Travel")} FROM {q.T("Travels", "Travel")} WHERE {q.C("PersonId", "Travels", "Travel")} = {q.P(Person.PersonId)})");
            if (TravelIds != null) q.In("TravelId", TravelIds);
            if (ContractProduction != null)
            {
                string E(string c) => "e." + q.C(c, "ContractEngagements", "ContractEngagement");
                var production = q.P(ContractProduction.ProductionId);
                q.Where($"{q.C("TravelId")} IN (SELECT t.{q.C("TravelId", "Travels", "Travel")} FROM {q.T("Travels", "Travel")} t JOIN {q.T("ContractEngagements", "ContractEngagement")} e ON {E("ContractId")} = t.{q.C("ContractId", "Travels", "Travel")} "
                    + $"WHERE {E("ProductionId")} = {production} OR {E("RoleId")} IN (SELECT {q.C("RoleId", "Roles", "Role")} FROM {q.T("Roles", "Role")} WHERE {q.C("ProductionId", "Roles", "Role")} = {production}))");
            }
            if (ParentStepIds != null) q.In("ParentStepId", ParentStepIds);
            if (TravelStepTypeIds?.Any() == true) q.In("StepTypeId", TravelStepTypeIds);
            if (BookingStatusIds?.Any() == true)
                q.Where($"{q.C("TravelStepStatusId")} IN (SELECT {q.C("TravelStepStatusId", "TravelStepStatuses", "TravelStepStatus")} FROM {q.T("TravelStepStatuses", "TravelStepStatus")} WHERE {q.C("Status", "TravelStepStatuses", "TravelStepStatus")} IN ({string.Join(", ", BookingStatusIds.Select(s => q.P((short)s)))}))");
            q.OrderBy = $"{q.C("Start")}, {q.C("Sort")}, {q.C("TravelStepId")}";
        }
    }
}
