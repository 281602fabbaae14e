/*
 * Serves salutations under api/salutations by giving GenericReadController a projection of each
 * Salutation row to its id and name.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.WCF.MasterDataService.Implementations;

public record SimpleSalutation(int SalutationId, string Name);

[ApiController]
[Route("api/salutations")]
public class SalutationReadController : GenericReadController<Data.Models.Salutation, SimpleSalutation>
{
    public SalutationReadController(Data.JalbenoContext ctx)
        : base(ctx, v => new SimpleSalutation(v.SalutationId, v.Name)) { }
}
