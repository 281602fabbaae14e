/*
 * Holds the locality matches; the list starts empty, not null.
 */
namespace Jalbeno.Core.Services.Common.OpenPLZ;

public class GetLocalitiesResponse
{
    public List<Locality> Localities { get; set; } = [];
}
