namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The formulas of the accounts whose statuses are applied for (the sick-note account).</summary>
    public static class tsFormula_LeaveStatus
    {
        public const ts_DataTimeAccount.eFormula Sick = ts_DataTimeAccount.eFormula.Krank;
    }
}
