// Stand-in for TinyTypeGen's TsGen.HttpVerb: the HTTP method of an API endpoint.
namespace TsGen;

public enum HttpVerb
{
    GET,
    POST,
    PUT,
    DELETE,
}
