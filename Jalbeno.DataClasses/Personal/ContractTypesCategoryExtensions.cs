using Jalbeno.DataClasses.Plan;

namespace Jalbeno.DataClasses.Personal
{
    public static class ContractTypesCategoryExtensions
    {
        /// <summary>The kind of contract an address plan selects by: employees for employment contract types, all others otherwise.</summary>
        public static ts_DataAddressPlan.ContractType ConvertToContractType(this ts_DataContractType.ts_ContractTypesCategory category)
            => category == ts_DataContractType.ts_ContractTypesCategory.Employee ? ts_DataAddressPlan.ContractType.Employee : ts_DataAddressPlan.ContractType.All;
    }
}
