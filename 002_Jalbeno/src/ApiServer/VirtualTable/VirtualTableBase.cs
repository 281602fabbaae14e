/*
 * Turns a table request into one page of rows. Subclasses supply the base query and the column
 * list, and GetTableAsync loads layout settings into the shared TableConfig. It then adds sorting
 * (requested or default), per-column filters and a global search to the IQueryable before paging
 * it through VirtualTable.CreateAsync. Filters and sort keys are built as expression trees from
 * property names, so they stay part of the query. PermissionFilter is the hook subclasses override
 * to drop rows from the fetched page.
 */
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;

namespace Jalbeno.ApiServer.VirtualTable;

public abstract class VirtualTableBase<T, Request> where T : VirtualTableRow where Request : VirtualTableRequest
{
    /// <summary>
    /// Shared by every GetTableAsync call on this instance; LoadSettings rewrites its Settings each
    /// time.
    /// </summary>
    private readonly TableConfig config;

    protected abstract IQueryable<T> GetQuery(Request request);

    protected abstract List<ColumnDefinition> GetColumns(CultureInfo culture);

    protected VirtualTableBase(TableConfig config)
    {
        this.config = config;
    }

    /// <summary>
    /// Each filter adds its own Where, so all column filters must hold at once. A type with no case
    /// for the property's type makes the method throw.
    /// </summary>
    private static IQueryable<T> FilterColumns<T>(IQueryable<T> source, List<ColumnFilter> columnFilters)
    {
        foreach (var columnFilter in columnFilters)
        {
            if (!typeof(T).GetProperties().Any(v => v.Name.Equals(columnFilter.id, StringComparison.OrdinalIgnoreCase))) continue;
            var parameter = Expression.Parameter(typeof(T), "v");
            var property = Expression.Property(parameter, columnFilter.id);
            var valueExpression = Expression.Constant(columnFilter.value);
            Expression? propertyExpression = null;

            if (property.Type == typeof(string))
            {
                var method = typeof(string).GetMethod(nameof(string.Contains), [typeof(string)]);
                propertyExpression = Expression.Call(property, method!, valueExpression);
            }
            else if (property.Type == typeof(int))
            {
                var toStringMethod = typeof(int).GetMethod(nameof(int.ToString), Type.EmptyTypes);
                var containsMethod = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) });
                propertyExpression = Expression.Call(Expression.Call(property, toStringMethod!), containsMethod!, valueExpression);
            }
            else if (typeof(IEnumerable<string>).IsAssignableFrom(property.Type))
            {
                // Enumerable.Any with a predicate is the only two-parameter Any, so Single finds
                // it. The filter keeps rows where any element contains the value.
                var anyMethod = typeof(Enumerable).GetMethods()
                                                  .Where(m => m.Name == "Any" && m.GetParameters().Length == 2)
                                                  .Single()
                                                  .MakeGenericMethod(typeof(string));
                var collectionParameter = Expression.Parameter(typeof(string), "x");
                var containsMethod = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) });
                var containsExpression = Expression.Lambda(Expression.Call(collectionParameter, containsMethod!, valueExpression), collectionParameter);
                
                propertyExpression = Expression.Call(anyMethod, property, containsExpression);
            }
            else if (property.Type == typeof(DateOnly?) || property.Type == typeof(DateOnly) || property.Type == typeof(DateTime?) || property.Type == typeof(DateTime))
            {
                // The value is parsed with DateTime.TryParse under the current culture. Rows on or
                // after that point are kept, and nullable columns match only when they have a
                // value. An unparseable value throws.
                if (DateTime.TryParse(columnFilter.value, out var dateTimeValue))
                {
                    if (property.Type == typeof(DateOnly?) || property.Type == typeof(DateOnly))
                    {
                        // Any time of day in the value is dropped for DateOnly columns.
                        var dateOnlyExpression = Expression.Constant(DateOnly.FromDateTime(dateTimeValue), typeof(DateOnly));
                        if (property.Type == typeof(DateOnly?))
                        {
                            var hasValueExpression = Expression.Property(property, "HasValue");
                            var greaterThanOrEqualExpression = Expression.GreaterThanOrEqual(Expression.Property(property, "Value"), dateOnlyExpression);
                            propertyExpression = Expression.AndAlso(hasValueExpression, greaterThanOrEqualExpression);
                        }
                        else
                        {
                            propertyExpression = Expression.GreaterThanOrEqual(property, dateOnlyExpression);
                        }
                    }
                    else
                    {
                        var dateTimeExpression = Expression.Constant(dateTimeValue, typeof(DateTime));
                        if (property.Type == typeof(DateTime?))
                        {
                            var hasValueExpression = Expression.Property(property, "HasValue");
                            var greaterThanOrEqualExpression = Expression.GreaterThanOrEqual(Expression.Property(property, "Value"), dateTimeExpression);
                            propertyExpression = Expression.AndAlso(hasValueExpression, greaterThanOrEqualExpression);
                        }
                        else
                        {
                            propertyExpression = Expression.GreaterThanOrEqual(property, dateTimeExpression);
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid DateTime value in column filter.");
                }
            }
            else if (property.Type == typeof(bool))
            {
                // Only the exact lowercase string true selects true; any other value, including
                // True, filters for false.
                var valueExp = Expression.Constant(columnFilter.value == "true", typeof(bool));
                var method = typeof(bool).GetMethod(nameof(bool.Equals), new[] { typeof(bool) });
                propertyExpression = Expression.Call(property, method!, valueExp);
            }
            else if (property.Type == typeof(Productions.ProductionTitle))
            {
                // ProductionTitle values are matched through their Text property.
                var titleProperty = Expression.Property(property, "Text");
                var method = typeof(string).GetMethod(nameof(string.Contains), [typeof(string)]);
                propertyExpression = Expression.Call(titleProperty, method!, valueExpression);
            }
            else
            {
                // Unlike GlobalFilter, an unsupported type here throws instead of being skipped.
                throw new NotSupportedException($"Filtering on property type '{property.Type}' is not supported.");
            }

            var lambda = Expression.Lambda<Func<T, bool>>(propertyExpression, parameter);
            source = source.Where(lambda);
        }

        return source;
    }

    /// <summary>
    /// Builds one predicate that ORs a contains test over every public property of type string,
    /// int, IEnumerable&lt;string&gt; or ProductionTitle; other types are left out. For example,
    /// the search ab over Name and Count gives v.Name.Contains(ab) ||
    /// v.Count.ToString().Contains(ab).
    /// </summary>
    private static IQueryable<T> GlobalFilter<T>(IQueryable<T> source, string? globalFilter)
    {
        if (string.IsNullOrEmpty(globalFilter))
        {
            return source;
        }

        var parameter = Expression.Parameter(typeof(T), "v");
        var properties = typeof(T).GetProperties();

        Expression? combinedExpression = null;
        foreach (var prop in properties)
        {
            var property = Expression.Property(parameter, prop);
            var valueExpression = Expression.Constant(globalFilter);
            Expression? propertyExpression = null;

            if (prop.PropertyType == typeof(string))
            {
                var method = typeof(string).GetMethod(nameof(string.Contains), [typeof(string)]);
                propertyExpression = Expression.Call(property, method!, valueExpression);
            }
            else if (prop.PropertyType == typeof(int))
            {
                var containsMethod = typeof(string).GetMethod(nameof(string.Contains), [typeof(string)]);
                var toStringMethod = typeof(int).GetMethod(nameof(int.ToString), Type.EmptyTypes);
                propertyExpression = Expression.Call(Expression.Call(property, toStringMethod!), containsMethod!, valueExpression);
            }
            else if (typeof(IEnumerable<string>).IsAssignableFrom(prop.PropertyType))
            {
                var anyMethod = typeof(Enumerable).GetMethods()
                                                  .Where(m => m.Name == "Any" && m.GetParameters().Length == 2)
                                                  .Single()
                                                  .MakeGenericMethod(typeof(string));
                var collectionParameter = Expression.Parameter(typeof(string), "x");
                var containsMethod = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) });
                var containsExpression = Expression.Lambda(Expression.Call(collectionParameter, containsMethod!, valueExpression), collectionParameter);
                
                propertyExpression = Expression.Call(anyMethod, property, containsExpression);
            }
            else if (prop.PropertyType == typeof(Productions.ProductionTitle))
            {
                var titleProperty = Expression.Property(property, "Text");
                var method = typeof(string).GetMethod(nameof(string.Contains), new[] { typeof(string) });
                propertyExpression = Expression.Call(titleProperty, method!, valueExpression);
            }

            if (propertyExpression != null)
            {
                combinedExpression = combinedExpression == null
                    ? propertyExpression
                    : Expression.OrElse(combinedExpression, propertyExpression);
            }
        }

        // When no property is searchable, the query is left unfiltered.
        if (combinedExpression == null)
        {
            return source;
        }

        var lambda = Expression.Lambda<Func<T, bool>>(combinedExpression, parameter);
        return source.Where(lambda);
    }

    /// <summary>
    /// The first entry chooses OrderBy or OrderByDescending and later ones the ThenBy variants. So
    /// [name ascending, date descending] yields OrderBy(name).ThenByDescending(date). An id naming
    /// no property makes Expression.Property throw.
    /// </summary>
    private static IQueryable<T> SortTable<T>(IQueryable<T> source, List<Sort> sorting)
    {
        if (sorting == null || sorting.Count == 0)
        {
            return source;
        }

        var isFirst = true;
        foreach (var item in sorting)
        {
            string methodName;
            
            var paramter = Expression.Parameter(typeof(T), "p");
            var property = Expression.Property(paramter, item.id);
            var lambda = Expression.Lambda(property, paramter);
            
            if (isFirst)
            {
                methodName = item.desc ? "OrderByDescending" : "OrderBy";
                isFirst = false;
            }
            else
            {
                methodName = item.desc ? "ThenByDescending" : "ThenBy";
            }

            // The overload with two generic arguments and two parameters is picked, which excludes
            // the comparer overloads. It is closed over T and the property type and invoked by
            // reflection, because that type is known only at run time.
            source = (IQueryable<T>)typeof(Queryable).GetMethods()
                              .Single(method => method.Name == methodName
                                                && method.IsGenericMethodDefinition
                                                && method.GetGenericArguments().Length == 2
                                                && method.GetParameters().Length == 2)
                              .MakeGenericMethod(typeof(T), property.Type)
                              .Invoke(null, [source, lambda])!;
        }

        return source;
    }

    /// <summary>
    /// Runs on the fetched page only, after paging, so TotalRows and the page position still count
    /// rows it removes.
    /// </summary>
    protected virtual List<T> PermissionFilter(List<T> data)
    {
        return data;
    }

    public async Task<VirtualTable<T>> GetTableAsync(Request request)
    {
        // Both strings must hold JSON arrays, such as [], for the Count checks below.
        var sorting = JsonSerializer.Deserialize<List<Sort>>(request.Sorting);
        var columnFilters = JsonSerializer.Deserialize<List<ColumnFilter>>(request.ColumnFilters);
        // Language defaults to de when absent; the culture is used only by GetColumns.
        var culture = new CultureInfo(request.Language ?? "de");
        
        // Runs before the query is built; GetColumns is called again below for the returned table.
        config.LoadSettings(request, GetColumns(culture));
        var query = GetQuery(request);

        // A requested sort replaces the default entirely rather than adding to it.
        if (sorting.Count > 0)
        {
            query = SortTable(query, sorting);
        }
        else if (config.DefaultSort != null)
        {
            query = SortTable(query, config.DefaultSort);
        }

        if (columnFilters.Count > 0)
        {
            query = FilterColumns(query, columnFilters);
        }

        if (!string.IsNullOrEmpty(request.GlobalFilter))
        {
            query = GlobalFilter(query, request.GlobalFilter);
        }

        // Count and page are taken after sorting and both filters, so TotalRows is the filtered
        // total.
        var virtualTable = await VirtualTable<T>.CreateAsync(query, request.FirstItem, request.PageSize, GetColumns(culture), config);
        virtualTable.Data = PermissionFilter(virtualTable.Data);
        
        return virtualTable;
    }
}
