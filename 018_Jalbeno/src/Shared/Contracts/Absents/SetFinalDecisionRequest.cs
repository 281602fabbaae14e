namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// Request to set initial final decision (before/without approval)
/// </summary>
public class SetFinalDecisionRequest : IAbsentRequest
{
    /// <summary>
    /// Sets the first final decision. The optional Note is included with it.
    /// </summary>
    public int PersonStatusId { get; set; }
    public Decision Decision { get; set; }
    public string Note { get; set; }

    public int StreamId => PersonStatusId;
}
