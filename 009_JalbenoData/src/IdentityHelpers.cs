/*
 * Switches SQL Server IDENTITY_INSERT on or off for the table that EF maps entity type T to, so
 * rows can be saved with explicit identity values. SaveChangesWithIdentityInsertAsync wraps
 * switch-on, save and switch-off in one transaction, which keeps all three on one connection. The
 * setting lives per session, so commands sent over separate connections would not see it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;


namespace Jalbeno.Data;

public static class IdentityHelpers
{
    public static Task EnableIdentityInsert<T>(this DbContext context)
    {
        return SetIdentityInsert<T>(context, enable: true); 
    }
    public static Task DisableIdentityInsert<T>(this DbContext context)
    {
        return SetIdentityInsert<T>(context, enable: false);
    }

    private static Task SetIdentityInsert<T>(DbContext context, bool enable)
    {
        var entityType = context.Model.FindEntityType(typeof(T));

        // T must be an entity in this context's model, since schema and table name come from its
        // mapping.
        if (entityType is null)
            throw new Exception($"entitytype '{typeof(T).Name}' not found in db '{context.GetType().Name}'");

        var value = enable ? "ON" : "OFF";
            
        string schema = entityType.GetSchema();
        string table = entityType.GetTableName();

        return context.Database.ExecuteSqlRawAsync($"SET IDENTITY_INSERT {schema}.{table} {value}");
    }
    public static async Task SaveChangesWithIdentityInsertAsync<T>(this DbContext context)
    {
        // If any step throws, CommitAsync is skipped and disposing the transaction rolls the save
        // back.
        using (var transation = context.Database.BeginTransaction())
        {
            await context.EnableIdentityInsert<T>();
            await context.SaveChangesAsync();
            await context.DisableIdentityInsert<T>();
            await transation.CommitAsync();
        }
    }
}
