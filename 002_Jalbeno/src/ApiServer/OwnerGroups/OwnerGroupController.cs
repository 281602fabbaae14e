/*
 * Serves a POST endpoint that takes a permission area in the request body and returns the caller's
 * owner groups for that area. It passes the user id read from the HTTP context to
 * OwnerGroupService, which runs the query.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data.Models;
using Jalbeno.Data;
using Serilog;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Serilog.Context;
using static Jalbeno.DataClasses.Security.ts_DataPermission;

namespace Jalbeno.ApiServer.OwnerGroups {

    public record PermissionAreaParam(ts_PermissionArea permissionArea);
    
    [Route("api/[controller]")]
    [ApiController]
    public class OwnerGroupController : ControllerBase
    {
        private OwnerGroupService _ownerGroupService;

        public OwnerGroupController(JalbenoContext jalbenoContext)
        {
            // Each controller instance builds its own service over the injected database context.
            _ownerGroupService = new OwnerGroupService(jalbenoContext);
        }

        
        /// <summary>
        /// The permission area arrives as the JSON request body, not as part of the route.
        /// </summary>
        [HttpPost("ownergroups")]
        public async Task<ActionResult<List<SimpleOwnerGroup>>> GetSimpleOwnerGroupsByPermissionArea([FromBody] ts_PermissionArea permissionArea)
        {
            return await _ownerGroupService.GetSimpleOwnerGroupsForUserByPermissionArea(permissionArea,  HttpContext.GetUserId());
            
        }

        
    }
}
