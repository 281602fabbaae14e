namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A plan listing persons' addresses.</summary>
    public class ts_DataAddressPlan : ts_DataPlanLayout
    {
        /// <summary>Which persons are listed by their contracts: all, employees, both guests and employees, or those on vacation or unavailable.</summary>
        public enum ContractType
        {
            All = 0,
            Employee = 1,
            Both = 2,
            VacationOrUnavailable = 3,
        }
    }
}
