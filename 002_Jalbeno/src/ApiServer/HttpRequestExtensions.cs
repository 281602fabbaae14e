/*
 * Reads an integer from a request header or query parameter and returns null when the name is
 * absent or the value does not parse. With several values the joined text, such as '1,2', fails to
 * parse. The header wins, so header 5 and query 7 give 5. LogHeaders writes each header at
 * Information level.
 */
using Microsoft.Extensions.Primitives;

namespace Jalbeno.ApiServer;

public static class HttpRequestExtensions
{
    public static void LogHeaders(this HttpRequest request, ILogger logger) {
        foreach (var (name, value) in request.Headers) {
            logger.LogInformation("Request header {name}: {@value}", name, value);
        }
    }

    private static int? TryReadFromHeader(this HttpRequest request, string name) {
        if (request.Headers.TryGetValue(name, out var stringValues) && int.TryParse(stringValues, out var value)) {
            return value;
        }

        return null;
    }

    public static int? TryReadFromQueryParameter(this HttpRequest request, string name) {
        if (request.Query.TryGetValue(name, out var stringValues) && int.TryParse(stringValues, out var value)) {
            return value;
        }

        return null;
    }

    public static int? TryReadFromRequestHeaderOrQueryParameter(this HttpRequest request, string name) {
        // first try the header
        var result = request.TryReadFromHeader(name);
        if (result != null) {
            return result.Value;
        }

        // then try the parameters
        var result2 = request.TryReadFromQueryParameter(name);
        if (result2 != null) {
            return result2.Value;
        }

        return null;
    }
}
