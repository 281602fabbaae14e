/*
 * Plain data shapes for the virtual table: column definitions sent to the client, and the filter,
 * sort and navigation entries that requests and TableConfig carry.
 */
namespace Jalbeno.ApiServer.VirtualTable;

public class ColumnDefinition
{ 
    public string AccessorKey { get; set; }
    
    public string Header { get; set; }

    public RenderType? RenderType { get; set; }
    
    public bool EnableSorting { get; set; } = true;
    
    public bool EnableColumnFilter { get; set; } = true;

    public FilterVariant FilterVariant { get; set; } = FilterVariant.text;
}

public class TableDefenition
{
    public string EntityName { get; set; }
}

public class ColumnFilter
{
    /// <summary>
    /// Matched against T's public property names ignoring case; an id naming no property is
    /// skipped.
    /// </summary>
    public string id { get; set; }

    public string value { get; set; }
}

public class Sort
{
    public string id { get; set; }

    public bool desc { get; set; }
}

public class NavToAction
{
    public string Url { get; set; }
}
