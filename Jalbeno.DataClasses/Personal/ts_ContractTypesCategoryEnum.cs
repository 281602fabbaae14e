namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Older name of contract type categories.</summary>
    public static class ts_ContractTypesCategoryEnum
    {
        /// <summary>Contract types with attendance obligation: the employments.</summary>
        public const ts_DataContractType.ts_ContractTypesCategory AnwesenheitsPflicht = ts_DataContractType.ts_ContractTypesCategory.Employee;
    }
}
