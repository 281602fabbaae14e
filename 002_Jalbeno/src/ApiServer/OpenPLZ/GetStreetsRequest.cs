namespace Jalbeno.Core.Services.Common.OpenPLZ;

/// <summary>Search criteria for streets; each may be left empty.</summary>
public class GetStreetsRequest
{
    public string? Name { get; set; }
    public string? PostalCode { get; set; }
    public string? Locality { get; set; }
}
