// Stand-in for Giraffe's EndpointRouting namespace, which the absence endpoints import; its routers are not used.
namespace Giraffe.EndpointRouting;

public static class Routers
{
}
