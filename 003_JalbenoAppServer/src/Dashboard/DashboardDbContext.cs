/*
 * Entity Framework context for dashboard tiles and text tile content. It allows only asynchronous
 * saves. Before each save it updates audit fields, and after a successful save it publishes the
 * added, modified and deleted entities to a shared channel. All tile types are stored in one table
 * and told apart by the Type column.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;

namespace Jalbeno.AppServer.Dashboard;

public class DashboardDbContext : DbContext
{
    public DashboardDbContext(DbContextOptions<DashboardDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Both synchronous save overloads throw, so callers must use SaveChangesAsync.
    /// </summary>
    [Obsolete("Not implemented. Use SaveChangesAsync()")]
    public override int SaveChanges(bool acceptAllChangesOnSuccess) => throw new NotImplementedException();

    [Obsolete("Not implemented. Use SaveChangesAsync()")]
    public override int SaveChanges() => throw new NotImplementedException();

    /// <summary>
    /// The base SaveChangesAsync(CancellationToken) overload routes through this override, so it
    /// also runs the audit and channel steps.
    /// </summary>
    public override async Task<int> SaveChangesAsync(
        bool acceptAllChangesOnSuccess,
        CancellationToken cancellationToken = default(CancellationToken))
    {
        // Entries are captured before saving because a successful save with
        // acceptAllChangesOnSuccess resets states to Unchanged or detaches deleted entities; each
        // pair keeps the pre-save state with its entity.
        var entries = ChangeTracker.Entries()
            .Where(v => v.State == EntityState.Added || v.State == EntityState.Modified || v.State == EntityState.Deleted)
            .Select(v => KeyValuePair.Create(v.State, v.Entity))
            .ToList();

        // Add save-hook here for audit fields or similar things:
        this.UpdateAuditFields(0);

        var result = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        // Reached only if the save did not throw, so the channel sees only written changes; an
        // empty list is still published when nothing changed.
        await JalbenoContextChannel.GetChannelWriter.WriteAsync(entries);

        return result;
    }

    public DbSet<DashboardTextTileContent> DashboardTextTileContents { get; set; }

    public DbSet<DashboardTile> DashboardTiles { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Type is the discriminator: a row's Type value decides which subclass is loaded, e.g. a
        // row with eTileType.TextTile comes back as TextTile.
        modelBuilder.Entity<DashboardTile>(entity =>
        {
            // table per hierarchy
            entity.HasDiscriminator(tile => tile.Type)
               .HasValue<MyDayTile>(eTileType.MyDay)
               .HasValue<ActivitiesTile>(eTileType.ActivitiesTile)
               .HasValue<MyAbsencesTile>(eTileType.MyAbsencesTile)
               .HasValue<CalendarTile>(eTileType.CalendarTile)
               .HasValue<TextTile>(eTileType.TextTile)
               .HasValue<AbsenceApprovalTile>(eTileType.AbsenceApprovalTile);


            // Audit properties map to short uppercase columns; smalldatetime in SQL Server rounds
            // to the minute.
            entity.Property(e => e.Lc).HasColumnName("LC").HasColumnType("smalldatetime");
            entity.Property(e => e.Lm).HasColumnName("LM").HasColumnType("smalldatetime");
            entity.Property(e => e.Uc).HasColumnName("UC");
            entity.Property(e => e.Um).HasColumnName("UM");
        });

        // Text tile content uses the same audit column names and types as tiles.
        modelBuilder.Entity<DashboardTextTileContent>(entity =>
        {
            entity.Property(e => e.Lc).HasColumnName("LC").HasColumnType("smalldatetime");
            entity.Property(e => e.Lm).HasColumnName("LM").HasColumnType("smalldatetime");
            entity.Property(e => e.Uc).HasColumnName("UC");
            entity.Property(e => e.Um).HasColumnName("UM");
        });
    }
}
