// Stand-in for TinyTypeGen's TsGen.ApiEndpoint: one API route with its method and request/response types.
using System;

namespace TsGen;

public sealed class ApiEndpoint
{
    public ApiEndpoint(string route, HttpVerb method, Type requestType, Type responseType)
    {
        Route = route;
        Method = method;
        RequestType = requestType;
        ResponseType = responseType;
    }

    public string Route { get; }
    public HttpVerb Method { get; }
    /// <summary>Type bound from the body (POST) or query string (GET); Unit or null when there is no input.</summary>
    public Type RequestType { get; }
    public Type ResponseType { get; }

    public override string ToString() => $"{Method} {Route}";
}
