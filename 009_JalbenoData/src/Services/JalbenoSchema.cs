using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

namespace Jalbeno.Data.Services;

/// <summary>
/// Creates the database of the EF model where it is missing: the database, the tables (when the
/// schema of the connection holds none of them yet) with the first rows of Schema/JalbenoSeed.sql, and the table
/// functions of Schema/JalbenoFunctions.sql.
/// </summary>
public static class JalbenoSchema
{
    /// <summary>
    /// Creates what is missing and returns true when the tables were created. Existing tables are
    /// left as they are; the functions are always created or replaced.
    /// </summary>
    public static async Task<bool> EnsureJalbenoSchemaAsync(this JalbenoContext ctx, CancellationToken cancellationToken = default)
    {
        var creator = ctx.GetService<IRelationalDatabaseCreator>();
        if (!await creator.ExistsAsync(cancellationToken))
            await creator.CreateAsync(cancellationToken);

        // The Activities table stands for the model: the current schema (first of the search path) has it or has none.
        var hasTables = await ctx.Database.SqlQueryRaw<bool>("SELECT to_regclass(quote_ident(current_schema()) || '.\"Activities\"') IS NOT NULL AS \"Value\"")
            .SingleAsync(cancellationToken);
        if (!hasTables)
        {
            await creator.CreateTablesAsync(cancellationToken);
            await ctx.Database.ExecuteSqlRawAsync(ReadSql("JalbenoSeed.sql"), cancellationToken);
        }

        await ctx.Database.ExecuteSqlRawAsync(FunctionsSql, cancellationToken);
        return !hasTables;
    }

    /// <summary>The CREATE OR REPLACE FUNCTION statements of the mapped table functions.</summary>
    public static string FunctionsSql => ReadSql("JalbenoFunctions.sql");

    private static string ReadSql(string name)
    {
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Jalbeno.Data.Schema." + name)!;
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }
}
