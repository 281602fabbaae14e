/*
 * Serves countries under api/countries by giving GenericReadController a projection of each
 * Country row to its id, name and two-letter code.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.WCF.MasterDataService.Implementations;

public record SimpleCountry(int CountryId, string Name, string TwoLetterCode);

[ApiController]
[Route("api/countries")]
public class CountryReadController : GenericReadController<Data.Models.Country, SimpleCountry>
{
    public CountryReadController(Data.JalbenoContext ctx)
        : base(ctx, v => new SimpleCountry(v.CountryId, v.Name, v.TwoLetterCode)) { }
}
