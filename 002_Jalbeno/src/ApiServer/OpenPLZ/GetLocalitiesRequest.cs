namespace Jalbeno.Core.Services.Common.OpenPLZ;

/// <summary>Search criteria for localities; each may be left empty.</summary>
public class GetLocalitiesRequest
{
    public string? PostalCode { get; set; }
    public string? Name { get; set; }
}
