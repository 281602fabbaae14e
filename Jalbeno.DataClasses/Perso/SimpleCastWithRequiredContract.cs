namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A cast reduced to its keys; every such cast has a contract.</summary>
    public record SimpleCastWithRequiredContract(int CastId, int ActivityId, int RoleId, int PersonId, int ContractId, int ContractTypeId, bool IsCanceled);
}
