/*
 * Request filters for the production list, adding a text search, season ids and genre tree nodes
 * to the shared paging fields.
 */
using Jalbeno.Api.Pagination;
using System.ComponentModel.DataAnnotations;

namespace Jalbeno.ApiServer.Productions;

public class PaginatedProductionDtoListRequest : PaginatedListRequest
{
    /// <summary>
    /// Model validation rejects a search string longer than 50 characters.
    /// </summary>
    [StringLength(50)]
    public string SearchString { get; set; }

    /// <summary>
    /// Both lists start empty rather than null, so a request that leaves them out still yields an
    /// empty list.
    /// </summary>
    public List<int> SeasonIds { get; set; } = new();

    public List<string> GenreTreeNodes { get; set; } = new();
}
