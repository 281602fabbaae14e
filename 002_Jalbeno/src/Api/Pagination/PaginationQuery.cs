/*
 * Holds page number, page size and optional search text, with no defaults or range checks.
 */
namespace Jalbeno.Api.Pagination;

public class PaginationQuery
{
	public int Page { get; set; }
	public int PageSize { get; set; }
	public string? SearchString { get; set; }
}
