namespace Jalbeno.DataClasses.Connection
{
    /// <summary>The link of a payment order position to the contract date (maturity) it pays (table CashCommandPosContractDates).</summary>
    [ts_Table("CashCommandPosContractDateId", "CashCommandPosContractDates", "CashCommandPosContractDate")]
    public class ts_DataCashCommandPos_ContractDate : ts_DataBase
    {
        public int CashCommandPosContractDateId => Get<int>("CashCommandPosContractDateId");
        public int CashCommandPosId { get => Get<int>("CashCommandPosId"); set => Set("CashCommandPosId", value); }
        public int ContractDateId { get => Get<int>("ContractDateId"); set => Set("ContractDateId", value); }
    }
}
