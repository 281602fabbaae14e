/*
 * Paginated table request carrying a production id and season ids; the season list starts empty
 * rather than null.
 */
using Jalbeno.ApiServer.Pagination;

namespace Jalbeno.ApiServer.Activities;

public class ProductionActivityTableRequest : PaginatedTableRequest
{
    public int ProductionId { get; set; }

    public List<int> SeasonIds { get; set; } = new();
}
