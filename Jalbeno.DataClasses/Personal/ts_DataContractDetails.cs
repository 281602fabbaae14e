using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The details of a contract: agency and its shares, pay type, travel and accommodation, leave days (table ContractDetails, one row per contract).</summary>
    [ts_Table("ContractId", "ContractDetails", "ContractDetail")]
    public class ts_DataContractDetails : ts_DataBase
    {
        public enum ePayType
        {
            Gross = 0,
            Net = 1,
        }

        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        /// <summary>The agency (a contact) and the percentages of the fee it gets from the guest and from the theatre.</summary>
        public int? AgenturID { get => Get<int?>("AgencyId"); set => Set("AgencyId", value); }
        public double AgencyPercentGuest { get => Get<double>("AgencyPercentGuest"); set => Set("AgencyPercentGuest", value); }
        public double AgencyPercentThaeater { get => Get<double>("AgencyPercentTheater"); set => Set("AgencyPercentTheater", value); }
        public ePayType PayType { get => Get<ePayType>("PayType"); set => Set("PayType", value); }
        public bool JourneyIsOrganizedByUs { get => Get<bool>("JourneyIsOrganizedByUs"); set => Set("JourneyIsOrganizedByUs", value); }
        public bool AccommodationIsOrganizedByUs { get => Get<bool>("AccommodationIsOrganizedByUs"); set => Set("AccommodationIsOrganizedByUs", value); }
        public double GuestLeavedays { get => Get<double?>("GuestLeaveDays") ?? 0; set => Set("GuestLeaveDays", value); }
        public int SpecialLeaveDays { get => Get<int>("SpecialLeaveDays"); set => Set("SpecialLeaveDays", value); }
        public int HandicappedLeaveDays { get => Get<int>("HandicappedLeaveDays"); set => Set("HandicappedLeaveDays", value); }

        public ts_DataPerson Agentur => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(AgenturID);

        public double? NonTariffLeaveDays { get => Get<double?>("NonTariffLeaveDays"); set => Set("NonTariffLeaveDays", value); }
    }
}
