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

public class PaginatedTableRequest : PaginatedListRequest
{
    public string? ColumnFilters { get; set; }

    public string? GlobalFilter { get; set; }

    public string? Sorting { get; set; }
}
