namespace Jalbeno.ApiServer;

/// <summary>
/// The result of a request handler that has nothing to return; HandleRequestAsync answers it with 204.
/// </summary>
public sealed class Void
{
}
