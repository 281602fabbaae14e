namespace Jalbeno.Core.Services.Common.OpenPLZ;

/// <summary>A locality as OpenPLZ lists it: postal code and name.</summary>
public class Locality
{
    public string PostalCode { get; set; }
    public string Name { get; set; }
}
