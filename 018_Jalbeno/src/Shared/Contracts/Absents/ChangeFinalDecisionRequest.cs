namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// Request to change final decision (after/with approval)
/// </summary>
public class ChangeFinalDecisionRequest : IAbsentRequest
{
    /// <summary>
    /// Changes an existing final decision. Unlike SetFinalDecisionRequest, it carries no note.
    /// </summary>
    public int PersonStatusId { get; set; }
    public Decision Decision { get; set; }

    public int StreamId => PersonStatusId;
}
