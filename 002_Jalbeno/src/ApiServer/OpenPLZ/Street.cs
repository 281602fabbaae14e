namespace Jalbeno.Core.Services.Common.OpenPLZ;

/// <summary>A street as OpenPLZ lists it: the street name with its postal code and locality.</summary>
public class Street
{
    public string Name { get; set; }
    public string PostalCode { get; set; }
    public string Locality { get; set; }
}
