/*
 * Each lookup builds its URL from the base address, the resource name and a query made by Query,
 * reads the JSON array and wraps it in a response whose list is empty rather than null. A
 * non-success status makes GetFromJsonAsync throw, and nothing here catches it.
 */
using System.Net.Http.Json;

namespace Jalbeno.Core.Services.Common.OpenPLZ;

/// <summary>
/// Client of the OpenPLZ API (openplzapi.org), the public directory of German streets, postal codes and localities.
/// Empty criteria are left out of the query.
/// </summary>
public class OpenPLZService
{
    private const string BaseUrl = "https://openplzapi.org/de/";

    private readonly HttpClient httpClient;

    public OpenPLZService(HttpClient httpClient)
    {
        this.httpClient = httpClient;
    }

    public async Task<GetStreetsResponse> GetStreets(GetStreetsRequest request)
    {
        var streets = await httpClient.GetFromJsonAsync<List<Street>>(
            BaseUrl + "Streets" + Query(("name", request.Name), ("postalCode", request.PostalCode), ("locality", request.Locality)));
        return new GetStreetsResponse { Streets = streets ?? [] };
    }

    public async Task<GetLocalitiesResponse> GetLocalities(GetLocalitiesRequest request)
    {
        var localities = await httpClient.GetFromJsonAsync<List<Locality>>(
            BaseUrl + "Localities" + Query(("postalCode", request.PostalCode), ("name", request.Name)));
        return new GetLocalitiesResponse { Localities = localities ?? [] };
    }

    /// <summary>
    /// Blank criteria are dropped, the rest trimmed and escaped: Name " Haupt str " with no postal
    /// code gives "?name=Haupt%20str", and no criteria give "?" alone.
    /// </summary>
    private static string Query(params (string Name, string? Value)[] criteria) =>
        "?" + string.Join("&", criteria.Where(c => !string.IsNullOrWhiteSpace(c.Value))
            .Select(c => c.Name + "=" + Uri.EscapeDataString(c.Value!.Trim())));
}
