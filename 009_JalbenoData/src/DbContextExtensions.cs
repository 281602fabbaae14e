/*
 * Stamps audit columns on every entity the change tracker holds as added or modified, so it must
 * run before SaveChanges for the values to reach the database. Added rows get creation and
 * modification time and user, while modified rows get only the modification pair. Times are local
 * server time, and a null userId is written as null.
 */
using Microsoft.EntityFrameworkCore;
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace Jalbeno.Data;

public static class DbContextExtensions
{
    /// <param name="userId"> if an action is performed by an offline process or a api user (UserId IS NULL)</param>
    public static void UpdateAuditFields(this DbContext ctx, int? userId)
    {
            
        foreach (var entry in ctx.ChangeTracker.Entries())
        {
            if (entry.State == EntityState.Added)
            {
                entry.Property("Lm").CurrentValue = System.DateTime.Now;
                entry.Property("Lc").CurrentValue = System.DateTime.Now;
                entry.Property("Uc").CurrentValue = userId;
                entry.Property("Um").CurrentValue = userId;
            }
            if (entry.State == EntityState.Modified)
            {
                entry.Property("Lm").CurrentValue = System.DateTime.Now;
                entry.Property("Um").CurrentValue = userId;
            }
        }
    }


}
