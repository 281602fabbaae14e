using Jalbeno.Api.Pagination;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections;
using System.Text.Json;

namespace Jalbeno.ApiServer.Pagination
{
    /// <summary>
    /// Base abstract class for paginated requests
    /// </summary>
    public abstract class PaginatedTable<T, TRequest> where T : class where TRequest : PaginatedTableRequest
    {
        /// <summary>
        /// Property names from the client may differ in case from the Sort and ColumnFilter
        /// members, so deserialization matches them case-insensitively.
        /// </summary>
        JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
        };

        /// <summary>
        /// Constructor
        /// </summary>
        protected PaginatedTable() { }

        /// <summary>
        /// Derived tables supply the base query, including any joins or includes; sorting,
        /// filtering and paging are then layered on top of it.
        /// </summary>
        protected abstract IQueryable<T> GetQuery(TRequest request);

        /// <summary>
        /// Each matching filter adds a separate Where, so all column filters must hold (AND). A
        /// filter whose Id names no property of T is silently ignored; the property match ignores
        /// case.
        /// </summary>
        static IQueryable<T> FilterColumns<T>(IQueryable<T> source, List<ColumnFilter> columnFilters)
        {
            foreach (var columnFilter in columnFilters)
            {
                // Check if the property exists in the class
                if (typeof(T).GetProperties().Any(v => v.Name.Equals(columnFilter.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    // Parameter expression for the lambda (v => ...)
                    var parameter = Expression.Parameter(typeof(T), "v");

                    // Property expression for the dynamic property (v.PropertyName)
                    var property = Expression.Property(parameter, columnFilter.Id);

                    // Constant expression for the filter value
                    var constant = Expression.Constant(columnFilter.Value);

                    // Build the dynamic expression based on the property type
                    Expression containsExpression = null;

                    // For string properties, use Contains
                    if (property.Type == typeof(string))
                    {
                        // string.Contains(string) is case-sensitive in memory; whether a database
                        // query ignores case depends on the column collation.
                        var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                        containsExpression = Expression.Call(property, containsMethod, constant);
                    }
                    // For int properties, convert to string and use Contains
                    else if (property.Type == typeof(int))
                    {
                        // Numbers are matched as text, so a filter of "12" also matches 112 and
                        // 120.
                        var toStringMethod = typeof(int).GetMethod("ToString", Type.EmptyTypes);
                        var toStringCall = Expression.Call(property, toStringMethod);
                        var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                        containsExpression = Expression.Call(toStringCall, containsMethod, constant);
                    }
                    // For collections (like IEnumerable<string>), use Any with Contains
                    else if (typeof(IEnumerable<string>).IsAssignableFrom(property.Type))
                    {
                        // This selects the Any(source, predicate) overload; Single throws if the
                        // framework ever exposes a second two-parameter Any.
                        var anyMethod = typeof(Enumerable).GetMethods(BindingFlags.Static | BindingFlags.Public)
                            .Where(m => m.Name == "Any" && m.GetParameters().Length == 2)
                            .Single()
                            .MakeGenericMethod(typeof(string));

                        var itemParameter = Expression.Parameter(typeof(string), "x");
                        var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                        var containsCall = Expression.Call(itemParameter, containsMethod, constant);
                        var anyLambda = Expression.Lambda(containsCall, itemParameter);

                        // True when at least one element of the collection contains the filter
                        // text.
                        containsExpression = Expression.Call(anyMethod, property, anyLambda);
                    }
                    // For DateOnly and DateTime properties, use GreaterThanOrEqual
                    else if (property.Type == typeof(DateOnly?) || property.Type == typeof(DateOnly) ||
                             property.Type == typeof(DateTime?) || property.Type == typeof(DateTime))
                    {
                        // Try to parse the filter value from the ColumnFilter
                        if (DateTime.TryParse(columnFilter.Value, out var parsedDate))
                        {
                            // Date filters mean "on or after" the given value, not equality. A
                            // time part in the value is dropped for DateOnly properties.
                            if (property.Type == typeof(DateOnly?) || property.Type == typeof(DateOnly))
                            {
                                var dateOnlyConstant = Expression.Constant(DateOnly.FromDateTime(parsedDate), typeof(DateOnly));

                                if (property.Type == typeof(DateOnly?))
                                {
                                    // Rows with a null date never pass a date filter.
                                    var hasValueProperty = Expression.Property(property, "HasValue");
                                    var valueProperty = Expression.Property(property, "Value");

                                    containsExpression = Expression.AndAlso(hasValueProperty, Expression.GreaterThanOrEqual(valueProperty, dateOnlyConstant));
                                }
                                else
                                {
                                    containsExpression = Expression.GreaterThanOrEqual(property, dateOnlyConstant);
                                }
                            }
                            else
                            {
                                var dateTimeConstant = Expression.Constant(parsedDate, typeof(DateTime));

                                if (property.Type == typeof(DateTime?))
                                {
                                    var hasValueProperty = Expression.Property(property, "HasValue");
                                    var valueProperty = Expression.Property(property, "Value");

                                    containsExpression = Expression.AndAlso(hasValueProperty, Expression.GreaterThanOrEqual(valueProperty, dateTimeConstant));
                                }
                                else
                                {
                                    containsExpression = Expression.GreaterThanOrEqual(property, dateTimeConstant);
                                }
                            }
                        }
                        else
                        {
                            // An unparsable date stops the whole request instead of skipping this
                            // filter.
                            throw new ArgumentException("Invalid DateTime value in column filter.");
                        }
                    }
                    // For boolean properties, use Equals
                    else if (property.Type == typeof(bool))
                    {
                        // Only the exact lowercase text "true" selects true; "True", "1" or any
                        // other value filters for false.
                        var booleanConstant = Expression.Constant(columnFilter.Value == "true", typeof(bool));
                        var equalsMethod = typeof(bool).GetMethod("Equals", new[] { typeof(bool) });
                        containsExpression = Expression.Call(property, equalsMethod, booleanConstant);
                    }
                    // For custom classes (e.g., Title), use a custom method to check specific properties
                    else if (property.Type == typeof(Productions.ProductionTitle))
                    {
                        // Titles are matched on their Text property only.
                        var titleProperty = Expression.Property(property, "Text");
                        var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                        containsExpression = Expression.Call(titleProperty, containsMethod, constant);
                    }
                    else
                    {
                        // Any other property type makes a filter on it fail the request with an
                        // exception.
                        throw new NotSupportedException($"Filtering on property type '{property.Type}' is not supported.");
                    }

                    // Create the lambda expression (v => v.PropertyName.Contains(value))
                    var lambda = Expression.Lambda<Func<T, bool>>(containsExpression, parameter);

                    // Apply the expression to the queryable
                    source = source.Where(lambda);
                }
            }
            return source;
        }

        /// <summary>
        /// One search term is OR-ed across all string and title properties. Numbers and collections
        /// are left out, so an entity with no such property is returned unfiltered.
        /// </summary>
        static IQueryable<T> GlobalFilter<T>(IQueryable<T> source, string globalFilter)
        {
            if (string.IsNullOrEmpty(globalFilter))
                return source;

            // Define a parameter expression for T, i.e., `v => ...`
            var parameter = Expression.Parameter(typeof(T), "v");

            // Get all properties of type T
            var properties = typeof(T).GetProperties();

            // Create an expression to store cumulative OR conditions
            Expression orExpression = null;

            foreach (var property in properties)
            {
                // Check if the property is a string or another searchable type
                var propertyExpression = Expression.Property(parameter, property);

                // Create a filter expression based on the property type
                var filterValueExpression = Expression.Constant(globalFilter);
                Expression filterExpression = null;

                // Only exact string type is searched; nullable and other types add no condition.
                if (property.PropertyType == typeof(string))
                {
                    // For string properties, use Contains
                    var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                    filterExpression = Expression.Call(propertyExpression, containsMethod, filterValueExpression);
                }
                else if (property.PropertyType == typeof(int))
                {
                    // Int properties are not part of the global search
                }
                else if (typeof(IEnumerable<string>).IsAssignableFrom(property.PropertyType))
                {
                    // Collections are not part of the global search
                }
                else if (property.PropertyType == typeof(Productions.ProductionTitle))
                {
                    var titleProperty = Expression.Property(propertyExpression, "Text");
                    var containsMethod = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                    filterExpression = Expression.Call(titleProperty, containsMethod, filterValueExpression);
                }

                // If a filter expression was created, combine it with an OR condition
                if (filterExpression != null)
                {
                    // Example: two string properties A and B give v => v.A.Contains(term) ||
                    // v.B.Contains(term).
                    orExpression = orExpression == null
                        ? filterExpression
                        : Expression.OrElse(orExpression, filterExpression);
                }
            }

            // If no OR expression was created, return the original query without filtering
            if (orExpression == null)
                return source;

            // Create a lambda expression from the combined OR condition
            var lambda = Expression.Lambda<Func<T, bool>>(orExpression, parameter);

            // Apply the lambda expression to the source query
            return source.Where(lambda);
        }

        /// <summary>
        /// Each Id can be a dotted path such as "Category.Name". A path segment that names no
        /// property throws from Expression.Property.
        /// </summary>
        static IQueryable<T> SortTable<T>(IQueryable<T> source, List<Sort> sorting)
        {
            // Return if empty
            if (sorting == null || sorting.Count == 0)
                return source;

            // The first sort entry must use OrderBy and every later one ThenBy. Another OrderBy
            // would discard the earlier ordering instead of breaking ties.
            bool isFirstSort = true;
            foreach (var sort in sorting)
            {
                // Split the sort.Id string by dots to represent a nested path (e.g., "Category.Name")
                var properties = sort.Id.Split('.');

                // Start with the parameter expression for sorting (e.g., `p` in `p => p.Property.SubProperty`)
                var parameter = Expression.Parameter(typeof(T), "p");
                Expression propertyAccess = parameter;

                // Build the nested property access expression by iterating over the properties
                foreach (var property in properties)
                {
                    propertyAccess = Expression.Property(propertyAccess, property);
                }

                // Create a lambda expression: p => p.Property.SubProperty
                var orderByLambda = Expression.Lambda(propertyAccess, parameter);

                // Determine whether to use OrderBy/OrderByDescending for the first sort
                // or ThenBy/ThenByDescending for subsequent sorts
                string methodName;
                if (isFirstSort)
                {
                    methodName = sort.Desc ? "OrderByDescending" : "OrderBy";
                    isFirstSort = false; // Next sorting will be a ThenBy
                }
                else
                {
                    methodName = sort.Desc ? "ThenByDescending" : "ThenBy";
                }

                // Get the correct MethodInfo for the OrderBy/OrderByDescending/ThenBy/ThenByDescending
                var method = typeof(Queryable).GetMethods()
                    .Single(method => method.Name == methodName && method.IsGenericMethodDefinition
                        && method.GetGenericArguments().Length == 2 && method.GetParameters().Length == 2)
                    .MakeGenericMethod(typeof(T), propertyAccess.Type);

                // Apply the sorting method on the queryable source
                source = (IQueryable<T>)method.Invoke(null, new object[] { source, orderByLambda });
            }

            return source;
        }

        /// <summary>
        /// Runs after paging on the current page only, so a page may hold fewer rows than PageSize
        /// while the paging figures still count rows removed here.
        /// </summary>
        protected virtual List<T> GetPermissionFilteredData(List<T> data)
        {
            return data;
        }

        public async Task<PaginatedData<T>> GetTableAsync(TRequest request)
        {
            // Sorting and ColumnFilters arrive as JSON arrays. A literal "null" deserializes to
            // null and the Count checks below then throw.
            List<Sort> sorting = JsonSerializer.Deserialize<List<Sort>>(request.Sorting, jsonSerializerOptions);
            List<ColumnFilter> columnFilters = JsonSerializer.Deserialize<List<ColumnFilter>>(request.ColumnFilters, jsonSerializerOptions);

            var query = GetQuery(request);

            // Sort Table
            if (sorting.Count > 0)
            {
                // Sorting is applied before filtering. The filters add only Where calls, so the
                // order from OrderBy/ThenBy is kept.
                query = SortTable(query, sorting);
            }
            else
            {
                // Need to prevent split-query warning
                // https://learn.microsoft.com/en-us/ef/core/querying/single-split-queries
                query = query.AsSingleQuery();
            }

            // Column Filter
            if (columnFilters.Count > 0)
            {
                query = FilterColumns(query, columnFilters);
            }

            // Global Filter
            if (!string.IsNullOrEmpty(request.GlobalFilter))
            {
                query = GlobalFilter(query, request.GlobalFilter);
            }

            // PageSize is cast to int, so a value out of int range overflows or is truncated here.
            var data = await PaginatedData<T>.CreateAsync(query, request.FirstItem, (int)request.PageSize);

            data.Data = GetPermissionFilteredData(data.Data);

            return data;
        }
    }
}
