
/*
 * Declares an immutable record pairing an owner group's numeric id with its name.
 */
namespace Jalbeno.Api.External;

public record OwnerGroup(int OwnerGroupId, string Name);
