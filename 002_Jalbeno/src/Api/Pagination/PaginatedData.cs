/*
 * Holds one page of query results together with the total row count and the offset the page starts
 * at, so callers can tell whether other pages exist.
 */
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Api.Pagination;

public class PaginatedData<T>
{
    public List<T> Data { get; set; }
    public int FirstItem { get; private set; }
    public int TotalRows { get; private set; }

    public PaginatedData(List<T> data, int count, int firstItem)
    {
        FirstItem = firstItem;
        TotalRows = count;
        this.Data = data;
    }

    public bool HasPreviousPage => FirstItem > 1;

    /// <summary>
    /// True while rows remain beyond the last row of this page.
    /// </summary>
    public bool HasNextPage => FirstItem + Data.Count < TotalRows;

    public static async Task<PaginatedData<T>> CreateAsync(IQueryable<T> source, int firstItem, int pageSize)
    {
        var count = await source.CountAsync();
        // Count and page are two separate queries on the same source; e.g. firstItem 20, pageSize
        // 10, 25 rows gives 5 items, and HasNextPage is then 20 + 5 < 25, false.
        var items = await source.Skip(firstItem).Take(pageSize).ToListAsync();
        return new PaginatedData<T>(items, count, firstItem);
    }
}
