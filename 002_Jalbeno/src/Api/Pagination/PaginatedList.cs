/*
 * Cuts a queryable source into one page of items plus page metadata. CreateAsync runs two queries,
 * one counting the whole source and one fetching the requested page with Skip and Take. It passes
 * both results to the constructor, which derives TotalPages, and the HasPreviousPage and
 * HasNextPage properties read that state. Page indexes start at 1.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Api.External;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Api.Pagination;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.Api.Pagination;

public class PaginatedListRequest
{
    public int Page { get; set; }

    public int PageSize { get; set; }

    public string SearchString { get; set; }
}

public class PaginatedList<T>
{
    public List<T> Items { get; private set; }
    public int PageIndex { get; private set; }
    public int TotalPages { get; private set; }

    public PaginatedList(List<T> items, int count, int pageIndex, int pageSize)
    {
        PageIndex = pageIndex;
        // Rounding up counts a partial last page: 23 items at 10 per page give 3 pages, and an
        // empty source gives 0 pages.
        TotalPages = (int)Math.Ceiling(count / (double)pageSize);

        Items = items;
    }

    public bool HasPreviousPage
    {
        get
        {
            return (PageIndex > 1);
        }
    }

    public bool HasNextPage
    {
        get
        {
            // On the last page, or when TotalPages is 0, this is false.
            return (PageIndex < TotalPages);
        }
    }

    public static async Task<PaginatedList<T>> CreateAsync(IQueryable<T> source, int pageIndex, int pageSize)
    {
        var count = await source.CountAsync();
        // Because pages are 1-based, page 3 at size 10 skips 20 rows and takes up to 10, so 23
        // rows leave 3 items.
        var items = await source.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToListAsync();
        return new PaginatedList<T>(items, count, pageIndex, pageSize);
    }
}
