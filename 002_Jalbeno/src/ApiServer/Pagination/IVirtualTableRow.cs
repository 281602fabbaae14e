namespace Jalbeno.ApiServer.Pagination;

/// <summary>
/// Marks a DTO that a paginated table returns as its rows.
/// </summary>
public interface IVirtualTableRow
{
}
