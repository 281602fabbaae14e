/*
 * Holds the street matches; the list starts empty, not null.
 */
namespace Jalbeno.Core.Services.Common.OpenPLZ;

public class GetStreetsResponse
{
    public List<Street> Streets { get; set; } = [];
}
