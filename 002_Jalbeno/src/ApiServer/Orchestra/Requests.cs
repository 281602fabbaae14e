/*
 * Immutable request records that delete or edit a cast entry, identified by its integer id.
 */
namespace Jalbeno.ApiServer.Orchestra;

public record DeleteCastRequest(int CastId);

public record EditableCastProperties(
    int RoleId,
    bool IsCanceled,
    int CastOrderIndex,
    double? CreditableValue,
    bool IsReplacement,
    bool IsCover,
    string Note);

public record EditCastRequest(int CastId, EditableCastProperties Properties);
