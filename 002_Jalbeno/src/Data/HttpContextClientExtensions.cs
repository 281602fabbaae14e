using Microsoft.AspNetCore.Http;

namespace Jalbeno.Data;

public static class HttpContextClientExtensions
{
    /// <summary>
    /// The caller's IP address as the connection sees it (behind a proxy, the forwarded-headers middleware puts
    /// the client's address there); "unknown" when there is none, e.g. in tests.
    /// </summary>
    public static string GetClientIPAddress(this HttpContext context) =>
        context.Connection.RemoteIpAddress?.ToString() ?? "unknown";
}
