namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// Request to retrieve a leave request with approval information
/// </summary>
public class GetLeaveRequest : IAbsentRequest
{
    public int PersonStatusId { get; set; }

    /// <summary>
    /// The stream is identified by PersonStatusId.
    /// </summary>
    public int StreamId => PersonStatusId;
}
