/*
 * Carries one cast as a record that ties a cast id to an activity and a role, with a contract and
 * a contract type that may each be null on their own.
 */
namespace Jalbeno.ApiServer.Activities.Casts;

public record SimpleCast
{
    public SimpleCast(int CastId, int ActivityId, int RoleId, int? ContractId, int? ContractTypeId)
    {
        this.CastId = CastId;
        this.ActivityId = ActivityId;
        this.RoleId = RoleId;
        this.ContractId = ContractId;
        this.ContractTypeId = ContractTypeId;
    }
    public int CastId { get; init; }
    public int ActivityId { get; init; }
    public int RoleId { get; init; }
    public int? ContractId { get; init; }
    public int? ContractTypeId { get; init; }

    /// <summary>
    /// Returns the values in constructor order, so var (c, a, r, k, t) = cast unpacks what new
    /// SimpleCast(c, a, r, k, t) packed.
    /// </summary>
    public void Deconstruct(out int CastId, out int ActivityId, out int RoleId, out int? ContractId, out int? ContractTypeId)
    {
        CastId = this.CastId;
        ActivityId = this.ActivityId;
        RoleId = this.RoleId;
        ContractId = this.ContractId;
        ContractTypeId = this.ContractTypeId;
    }
}
