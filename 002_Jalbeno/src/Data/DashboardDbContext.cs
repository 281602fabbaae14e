/*
 * Entity Framework context for dashboard tiles and text tile content. Saving works only through
 * SaveChangesAsync, which stamps audit fields, writes to the database and then posts each added,
 * modified or deleted entity with its state to a shared channel for other consumers. All tile
 * kinds share one table, told apart by their Type value.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.DashboardModels;
using Jalbeno.Data.Extensions;
using System.Threading.Channels;

namespace Jalbeno.Data;
public class DashboardDbContext : DbContext {
    public DashboardDbContext(DbContextOptions<DashboardDbContext> options) : base(options) { }
    /// <summary>
    /// Both synchronous overloads throw, so only the async path, which audits and publishes, can
    /// save.
    /// </summary>
    [Obsolete("Not implemented. Use SaveChangesAsync()")]
    public override int SaveChanges(bool acceptAllChangesOnSuccess) {
        throw new NotImplementedException();
    }
    [Obsolete("Not implemented. Use SaveChangesAsync()")]
    public override int SaveChanges() {
        throw new NotImplementedException();
    }
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default) {
        // States are captured before saving because after an accepted save the entries become
        // Unchanged or detached and their states would be lost.
        var entries = ChangeTracker.Entries().Where(v => (v.State == EntityState.Added || v.State == EntityState.Modified || v.State == EntityState.Deleted)).Select(v => KeyValuePair.Create(v.State, v.Entity)).ToList();
        // Audit fields are filled in before the base save so they are written in the same round
        // trip.
        this.UpdateAuditFields(0);
        var res = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        // Runs only after the save succeeds; if the save throws, nothing is published.
        await JalbenoContextChannel.GetChannelWriter.WriteAsync(entries);
        return res;
             
     }
    public DbSet<DashboardTextTileContent> DashboardTextTileContents { get; set; }
    public DbSet<DashboardTile> DashboardTiles { get; set; }
    protected override void OnModelCreating(ModelBuilder modelBuilder) {
        modelBuilder.Entity<DashboardTile>(entity => {
            // Reading a row builds the subtype whose eTileType matches the Type column; a value
            // not listed here has no type to map to.
            entity.HasDiscriminator(tile => tile.Type)
                .HasValue<MyDayTile>(DashboardModels.eTileType.MyDay)
                .HasValue<ActivitiesTile>(DashboardModels.eTileType.Activity)
                .HasValue<MyAbsencesTile>(DashboardModels.eTileType.MyAbsence)
                .HasValue<CalendarTile>(DashboardModels.eTileType.Calendar)
                .HasValue<TextTile>(DashboardModels.eTileType.Text)
                .HasValue<AbsenceApprovalTile>(DashboardModels.eTileType.AbsenceApproval);
            // smalldatetime keeps only minute precision, so seconds in these timestamps are not
            // stored.
            entity.Property(e => e.Lc).HasColumnType("smalldatetime").HasColumnName("LC");
            entity.Property(e => e.Lm).HasColumnType("smalldatetime").HasColumnName("LM");
            entity.Property(e => e.Uc).HasColumnName("UC");
            entity.Property(e => e.Um).HasColumnName("UM");
        });
        modelBuilder.Entity<DashboardTextTileContent>(entity => {
            entity.Property(e => e.Lc).HasColumnType("smalldatetime").HasColumnName("LC");
            entity.Property(e => e.Lm).HasColumnType("smalldatetime").HasColumnName("LM");
            entity.Property(e => e.Uc).HasColumnName("UC");
            entity.Property(e => e.Um).HasColumnName("UM");
        });
        // PostgreSQL stands in for SQL Server: dates as JalbenoContext maps them.
        modelBuilder.MapSqlServerTypes();
    }
}
