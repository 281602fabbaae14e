/*
 * Carries the activity id, contract id and editable cast properties that are posted together when
 * adding a cast.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data.Models;
using Jalbeno.Data;
using System.Security.Claims;
using System.Security.Principal;
using Microsoft.AspNetCore.Authorization;

namespace Jalbeno.ApiServer.Orchestra
{
    public record AddCastRequest(int ActivityId, int ContractId, EditableCastProperties Properties);
}    
