/*
 * Holds one page of rows with the total row count, the column definitions, the table config and a
 * name-and-type list of the row type's public properties. CreateAsync counts and pages the same
 * IQueryable and passes both results to the constructor, which builds the property list by
 * reflection. HasPreviousPage and HasNextPage are derived from FirstItem, the page size and the
 * total.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.VirtualTable;

public class PropertyType
{
    public string Property { get; set; }

    public string Type { get; set; }
}

public class VirtualTable<T>
{
    public int RequestCount { get; set; }

    public List<T>? Data { get; set; }

    public IEnumerable<PropertyType>? PropertyTypes { get; set; }

    public List<ColumnDefinition>? Columns { get; set; }

    public int FirstItem { get; private set; }
    
    public int TotalRows { get; private set; }
    
    public TableConfig Config { get; set; }

    public VirtualTable(List<T> data, int count, int firstItem, List<ColumnDefinition> columns, TableConfig config)
    {
        FirstItem = firstItem;
        TotalRows = count;
        Data = data;
        Columns = columns;
        Config = config;

        PropertyTypes = typeof(T).GetProperties().Select(v =>
        {
            var pt = new PropertyType();
            var lower = char.ToLower(v.Name[0]);
            // The first letter is lowercased, so FirstName is listed as firstName.
            pt.Property = lower + v.Name.Substring(1, v.Name.Length - 1);

            if (v.PropertyType.IsGenericType && v.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                pt.Type = v.PropertyType.GetGenericArguments()[0].Name;
            }
            else if (v.PropertyType.IsGenericType &&
                     v.PropertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                var arguments = v.PropertyType.GetGenericArguments()[0];
                // Only properties declared exactly as IEnumerable<X> reach this branch. The type
                // name IEnumerable`1 is cut to its first 11 characters, so IEnumerable<string>
                // becomes IEnumerable<String>. Other generics such as List<string> take the else
                // branch and keep names like List`1.
                pt.Type = v.PropertyType.Name.Substring(0, 11) + "<" + arguments.Name + ">";
            }
            else
            {
                pt.Type = v.PropertyType.Name;
            }

            return pt;
        }).ToList();
    }
    
    public bool HasPreviousPage => FirstItem > 0;
    
    /// <summary>
    /// Compares the page end against the total; e.g. FirstItem 0 with all 5 rows on the page gives
    /// false.
    /// </summary>
    public bool HasNextPage => FirstItem + (Data?.Count ?? 0) < TotalRows;

    public static async Task<VirtualTable<T>> CreateAsync(
        IQueryable<T> source, 
        int firstItem, 
        int pageSize, 
        List<ColumnDefinition> columns,
        TableConfig config)
    {
        // The count runs before Skip/Take, so TotalRows is every matching row. For example, 45
        // matches with firstItem 20 and pageSize 10 give rows 20 to 29, and HasNextPage is true
        // since 30 < 45.
        var count = await source.CountAsync();
        var items = await source.Skip(firstItem).Take(pageSize).ToListAsync();
        return new VirtualTable<T>(items, count, firstItem, columns, config);
    }
}
