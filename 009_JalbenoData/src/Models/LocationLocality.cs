namespace Jalbeno.Data.Models;

/// <summary>Values of Location.Locality; only non-local locations have travel times.</summary>
public static class LocationLocality
{
    public const byte Local = 0;
}
