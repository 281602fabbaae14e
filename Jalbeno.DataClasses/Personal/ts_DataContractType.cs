namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contract type (table ContractTypes).</summary>
    [ts_Table("ContractTypeId", "ContractTypes", "ContractType")]
    public class ts_DataContractType : ts_DataBase
    {
        public int ContractTypeId => Get<int>("ContractTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public override string ToString() => Name;
    }
}
