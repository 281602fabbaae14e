/*
 * Exposes read-only GET endpoints under api/activities that bind query parameters into request
 * objects and forward them to an injected ActivityService, returning whatever it produces. The
 * controller does no filtering, validation or mapping itself; each action is a single awaited
 * service call whose result becomes an ActionResult through the implicit conversion from the value
 * type.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Jalbeno.Api.Pagination;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Activities
{
    [ApiController]
    [Route("api/[controller]")]
    public class ActivitiesController : ControllerBase
    {
        /// <summary>
        /// Set once by dependency injection in the constructor and shared by every action.
        /// </summary>
        private ActivityService _activityService;

        public ActivitiesController(ActivityService svc)
        {
            _activityService = svc;
        }

        [HttpGet("table")]
        public async Task<ActionResult<PaginatedData<ActivityDto>>> GetActivityTable(
            [FromQuery] ActivityTableRequest request)
        {
            return await _activityService.GetActivityTableAsync (request);
        }
        
        [HttpGet("table-for-production")]
        public async Task<ActionResult<PaginatedData<ActivityDto>>> GetActivityTableForProduction(
            [FromQuery] ProductionActivityTableRequest request)
        {
            return await _activityService.GetActivityTableForProductionAsync (request);
        }

        
        [HttpGet("list")]
        public async Task<ActionResult<PaginatedData<ActivityDto>>> GetActivityList(
            [FromQuery] ActivityListRequest request)
        {
            return await _activityService.GetPaginatedActivityDtoListAsync(request);
        }

        /// <summary>
        /// No route template holds activityId, so it is read from the query string, e.g.
        /// by-activtyId?activityId=5.
        /// </summary>
        [HttpGet("by-activtyId")]
        public async Task<ActionResult<ActivityDto>> GetActivity(
            int activityId)
        {
            return await _activityService.GetActivityDtoAsync(activityId);
        }

        /// <summary>
        /// A list parameter binds from repeated query keys, e.g. ?seasonIds=1&amp;seasonIds=2 gives
        /// [1, 2].
        /// </summary>
        [HttpGet("production-filter")]
        public async Task<ActionResult<List<ProductionFilterItem>>> GetProductionFilterItems(
            [FromQuery]
            List<int> seasonIds)
        {
            return await _activityService.GetProductionFilterItemsAsync(seasonIds);
        }
        
        [HttpGet("activity-field-types")]
        public async Task<ActionResult<List<SimpleProductionFieldType>>> GetActivityFieldTypes()
        {
           return await _activityService.GetActivityFieldTypesAsync();
        }
        
        public record GetActivityRequest(int ActivityId);
    }
}
