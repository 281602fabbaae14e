/*
 * Exposes production data over HTTP under the api/productions route, with each action handing its
 * work to an injected ProductionService and returning what that service produces. The controller
 * keeps no state of its own beyond that service reference. The remaining types are the request
 * filters bound from query strings and the shapes returned to clients: lists, virtual-table rows,
 * details, season filters, owner groups and minimal production records.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Api.Pagination;
using Jalbeno.ApiServer.Settings;
using Jalbeno.ApiServer.VirtualTable;

namespace Jalbeno.ApiServer.Productions
{
    /// <summary>
    /// ApiController enables automatic 400 responses for invalid model state and infers binding
    /// sources, so simple parameters such as productionId are read from the query string.
    /// </summary>
    [ApiController]
    [Route("api/productions")]
    public class ProductionController : ControllerBase
    {
        /// <summary>
        /// Supplied once by dependency injection and shared by every action on this controller
        /// instance.
        /// </summary>
        private ProductionService _productionService;

        public ProductionController(ProductionService svc)
        {
            _productionService = svc;
        }

        [HttpGet("list")]
        public async Task<ActionResult<PaginatedList<ProductionListDto>>> GetList([FromQuery] ProductionListRequest request)
        {
            // A returned PaginatedList converts implicitly to ActionResult, which the framework
            // sends as a 200 response.
            return await _productionService.GetList(request);
        }

        [HttpGet("table")]
        public async Task<ActionResult<VirtualTable<ProductionTableRow>>> GetTable([FromQuery] ProductionTableRequest request)
        {
            return await _productionService.GetTable(request);
        }

        public record GetTitleRequest(int ProductionId);
        /// <summary>
        /// The productionId parameter binds from a query key of the same name, for example
        /// title?productionId=5.
        /// </summary>
        [HttpGet("title")]
        public async Task<ActionResult<string>> GetTitle(int productionId)
        {
            return await _productionService.GetTitle(productionId);
        }

        public record GetDetailsRequest(int ProductionId);
        [HttpGet("details")]
        public async Task<ActionResult<ProductionDetailsDto>> GetDetails(int productionId)
        {
            return await _productionService.GetDetails(productionId);
        }

        [HttpGet("roles-table-settings")]
        public async Task<ActionResult<MantineReactTableSettings>> GetRolesTableSettings()
        {
            // Calls the service synchronously and returns its settings directly.
            return _productionService.GetRolesTableSettings();
        }

        public record SetRolesTableSettingsRequest(MantineReactTableSettings Settings);
        [HttpPost("set-roles-table-settings")]
        public async Task<ActionResult> SetRolesTableSettings([FromQuery] MantineReactTableSettings settings)
        {
            // Task.Run executes the service call on the thread pool and awaits it, so any
            // exception it throws propagates to the action; on success the action replies 204 with
            // no body.
            await Task.Run(() => _productionService.SetRolesTableSettings(settings));
            return NoContent();
        }

        public record GetAuthorizedOwnerGroupsRequest(int ProductionId);
        [HttpGet("authorized-owner-groups")]
        public async Task<ActionResult<List<OwnerGroupDto>>> GetAuthorizedOwnerGroups(int productionId)
        {
            return await _productionService.GetAuthorizedOwnerGroups(productionId);
        }

        public record GetProductionSeasonsRequest(int ProductionId);
        [HttpGet("seasons")]
        public async Task<ActionResult<List<SeasonFilterItem>>> GetProductionSeasons(int productionId)
        {
            return await _productionService.GetProductionSeasons(productionId);
        }

        [HttpGet("season-filter")]
        public async Task<ActionResult<SeasonFilterDto>> GetDefaultSeason()
        {
            return await _productionService.GetSeasonFilter();
        }

        /// <summary>
        /// This is the only action in this controller marked to skip authorization. Both dates are
        /// bound from the query string and passed to the service unchanged.
        /// </summary>
        [AllowAnonymous]
        [HttpGet("in-period")]
        public async Task<ActionResult<List<SimpleProduction>>> GetProductionsInPeriodAsync([FromQuery] DateOnly start, [FromQuery] DateOnly end)
        {
            return await _productionService.GetProductionsInPeriodAsync(start, end);
        }
    }

    /// <summary>
    /// Adds season and genre filters to the base virtual-table request; repeated query keys such as
    /// SeasonIds=1&amp;SeasonIds=2 bind into the lists.
    /// </summary>
    public class ProductionTableRequest : VirtualTableRequest
    {
        /// <summary>
        /// Initialised to empty lists so that a filter absent from the query yields an empty
        /// collection instead of null.
        /// </summary>
        public List<int> SeasonIds { get; set; } = [];
        public List<string> GenreTreeNodes { get; set; } = [];
    }

    /// <summary>
    /// Carries the same season and genre filters as the table request, but for the paginated list
    /// endpoint.
    /// </summary>
    public class ProductionListRequest : PaginatedListRequest
    {
        public List<int> SeasonIds { get; set; } = [];
        public List<string> GenreTreeNodes { get; set; } = [];
    }

    public class ProductionListDto
    {
        public int ProductionId { get; set; }
        public string? Title { get; set; }
        public string? Identifier { get; set; }
        public DateOnly? Premiere { get; set; }
    }

    public class SeasonFilterDto
    {
        public List<SeasonFilterItem>? Data { get; set; }
        public List<int>? DefaultValue { get; set; }
    }

    public class SeasonFilterItem
    {
        public string? Value { get; set; }
        public string? Label { get; set; }
    }

    public class ProductionTableRow : VirtualTableRow
    {
        public int Id { get; set; }
        public string? Title { get; set; }
        public string? OriginalTitle { get; set; }
        public string? Genre { get; set; }
        public bool IsInactiv { get; set; }
        public DateOnly? Premiere { get; set; }
        public string? Stage { get; set; }
        public string? Work { get; set; }
        /// <summary>
        /// The internal setter restricts assignment to code in this assembly, while the getter
        /// remains public.
        /// </summary>
        public List<string>? ProductionFields { get; internal set; }
    }

    public class ProductionDetailsDto
    {
        public int ProductionId { get; set; }
        public string? Title { get; set; }
        public string? OriginalTitle { get; set; }
        public string? Genre { get; set; }
        public DateOnly? PremiereDate { get; set; }
        public string? DailySheduleRehearsalSection { get; set; }
        public string? PerformanceStage { get; set; }
        /// <summary>
        /// TimeOnly is a non-nullable value type, so if no value is assigned these start and
        /// duration properties default to midnight.
        /// </summary>
        public TimeOnly DefaultPerformanceStart { get; set; }
        public TimeOnly DefaultPerformanceDuration { get; set; }
        public bool IsInactiv { get; set; }
        public List<ProductionField>? ProductionFields { get; set; }
        public DateOnly? InactivDate { get; set; }
    }

    public class ProductionField
    {
        public string? Label { get; set; }
        public string? Value { get; set; }
        /// <summary>
        /// The type comes from Jalbeno.DataClasses and is declared beside Label and Value, which
        /// are both held as strings.
        /// </summary>
        public Jalbeno.DataClasses.FieldDataType Type { get; set; }
    }

    public class OwnerGroupDto
    {
        public int OwnerGroupId { get; set; }
        public string? Name { get; set; }
    }

    public class ProductionTitle
    {
        public string? Text { get; set; }
        public bool isPerformance { get; set; }
    }

    /// <summary>
    /// Positional record whose constructor parameters become read-only properties, returned by the
    /// in-period endpoint.
    /// </summary>
    public record SimpleProduction(int ProductionId, string Title);
}
