namespace Jalbeno.Shared.Contracts.Absents;

/// <summary>
/// Base interface for all absent-related requests
/// </summary>
public interface IAbsentRequest
{
    /// <summary>
    /// Key that identifies which leave request stream the request belongs to.
    /// </summary>
    int StreamId { get; }
}
