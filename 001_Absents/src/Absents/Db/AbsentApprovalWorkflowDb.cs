/*
 * Builds the model by handing the event-store tables and three entity types to shared
 * configuration helpers, then stamps audit columns on every save. Both save overrides call
 * SetAuditColumns before the base save, so the stamps go out in the same database round trip as
 * the change itself. The stamping user comes from the current HTTP request's NameIdentifier claim
 * and is null outside a request or when that claim is missing or not a number.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using AbsenceApprovalHelpers;
using Microsoft.AspNetCore.Http;
using Jalbeno.Data.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Absents.Db;

/// <summary>
/// The absence workflow's own tables (in the same PostgreSQL database as JalbenoContext): the event store
/// (Absence_Streams, Absence_Events), approval configurations (Absence_Config), the Outbox and the PersonStatus projection
/// with its approvers. LC/LM/UC/UM are set on save from the current user, when there is one.
/// </summary>
public class AbsentApprovalWorkflowDb : DbContext
{
    private readonly IHttpContextAccessor _httpContextAccessor;

    public AbsentApprovalWorkflowDb(DbContextOptions<AbsentApprovalWorkflowDb> options, IHttpContextAccessor httpContextAccessor) : base(options)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    public DbSet<OutboxItem> OutboxItems => Set<OutboxItem>();
    public DbSet<AbsenceConfigStorageObject> AbsenceConfigs => Set<AbsenceConfigStorageObject>();
    public DbSet<PersonStatus> PersonStatus => Set<PersonStatus>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        TinyEventStore.Ef.DbContext.configureEventStore(modelBuilder, "Absence_Events", "Absence_Streams", EntityConfigHelpers.AbsenceRequestStreamConfiguration.Instance);
        EntityConfigHelpers.OutboxItemConfiguration.Invoke(modelBuilder.Entity<OutboxItem>());
        EntityConfigHelpers.AbsenceConfigStorageConfiguration.Invoke(modelBuilder.Entity<AbsenceConfigStorageObject>());
        EntityConfigHelpers.PersonStatusConfiguration.Invoke(modelBuilder.Entity<PersonStatus>());
        // PostgreSQL has no smalldatetime: the audit columns become timestamps as in JalbenoContext.
        modelBuilder.MapSqlServerTypes();
    }

    /// <summary>
    /// Yields null when there is no accessor, no current request, no user, no matching claim or a
    /// value that is not an integer, because int.TryParse fails on null.
    /// </summary>
    private int? CurrentUserId()
    {
        var claim = _httpContextAccessor?.HttpContext?.User?.Claims.FirstOrDefault(EntityConfigHelpers.NameIdentifierClaimPredicate.Invoke);
        return int.TryParse(claim?.Value, out var id) ? id : null;
    }

    /// <summary>
    /// All entries saved together share one local timestamp from DateTime.Now. Added entities get
    /// both creation (Lc/Uc) and modification (Lm/Um) stamps, while modified ones get only Lm/Um,
    /// so the creation stamps stay as first written.
    /// </summary>
    private void SetAuditColumns()
    {
        var now = DateTime.Now;
        var user = CurrentUserId();
        foreach (var entry in ChangeTracker.Entries().Where(e => e.State is EntityState.Added or EntityState.Modified))
        {
            // Only the presence of Lm is checked; an entity that has Lm must also map Lc, Uc and
            // Um, because EF Core's Property(name) throws for an unknown property.
            if (entry.Metadata.FindProperty("Lm") == null) continue;
            if (entry.State == EntityState.Added)
            {
                entry.Property("Lc").CurrentValue = now;
                entry.Property("Uc").CurrentValue = user;
            }
            entry.Property("Lm").CurrentValue = now;
            entry.Property("Um").CurrentValue = user;
        }
    }

    /// <summary>
    /// Overriding the bool overload is enough, because EF Core's parameterless SaveChanges() calls
    /// into this one.
    /// </summary>
    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        SetAuditColumns();
        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    /// <summary>
    /// EF Core's SaveChangesAsync(CancellationToken) also calls into this overload, so every async
    /// save is stamped too.
    /// </summary>
    public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        SetAuditColumns();
        return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }
}
