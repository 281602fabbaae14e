using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Api.Pagination;

namespace Jalbeno.ApiServer.Pagination;

public class ColumnFilter
{
    public string Id { get; set; }
    public string? Value { get; set; }
}

public class Sort
{
    public string Id { get; set; }
    public bool Desc { get; set; }
}

/// <summary>
/// Paging parameters for tables on top of PaginatedListRequest; column filters, global filter and
/// sorting arrive as raw strings.
/// </summary>
public class PaginatedTableRequest : PaginatedListRequest
{
    /// <summary>Zero-based index of the first row of the page, as PaginatedData takes it.</summary>
    public int FirstItem { get; set; }

    public string? ColumnFilters { get; set; }

    public string? GlobalFilter { get; set; }

    public string? Sorting { get; set; }
}
