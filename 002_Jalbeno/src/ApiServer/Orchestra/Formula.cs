
/*
 * Immutable record carrying a formula's name, string id and code.
 */
namespace Jalbeno.ApiServer.Orchestra;

public record Formula( string Name, string Id, string Code );
