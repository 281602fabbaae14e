/*
 * Carries one table request: paging offset and size, JSON sorting, filters and column layout,
 * density, mobile flag and language, read by VirtualTableBase and TableConfig.
 */
namespace Jalbeno.ApiServer.VirtualTable;

public class VirtualTableRequest
{
    public int FirstItem { get; set; }
    
    public int PageSize { get; set; }
    
    public string? ColumnFilters { get; set; }
    
    public string? GlobalFilter { get; set; }
    
    public string? Sorting { get; set; }

    public string ColumnVisibility { get; set; }
    public string ColumnSizing { get; set; }
    public string ColumnOrder { get; set; }
    public string Density { get; set; }

    public bool IsMobile { get; set; }
    
    public string Language { get; set; }
}
