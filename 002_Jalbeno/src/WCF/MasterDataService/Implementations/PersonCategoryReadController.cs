/*
 * Serves person categories under api/person-categories by giving GenericReadController a
 * projection of each PersonCategory row to only its id and name.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.WCF.MasterDataService.Implementations;

public record SimplePersonCategory(int PersonCategoryId, string Name);

[ApiController]
[Route("api/person-categories")]
public class PersonCategoryReadController : GenericReadController<Data.Models.PersonCategory, SimplePersonCategory>
{
    public PersonCategoryReadController(Data.JalbenoContext ctx)
        : base(ctx, v => new SimplePersonCategory(v.PersonCategoryId, v.Name)) { }
}
