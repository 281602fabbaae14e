/*
 * Builds the EF Core model for this context. It runs the base configuration first, then adds
 * mappings for several entities. Finally it passes the builder to UpdateModel so that another
 * partial part can add to or override these settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Core;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Models.AgreementLock;
using Jalbeno.Framework;
using Microsoft.AspNetCore.Http;

namespace Jalbeno.Data
{
	/// <summary>
	/// JalbenoContext wird durch das Scaffold-DbContext-Tool auf Basis der Datenbank "Jalbeno" generiert.
	/// </summary>
	public partial class JalbenoContext : DbContext
	{
		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);
			modelBuilder.Entity<ActivityTypeNumber>(ex =>
			{
				// The key is only ActivityId, given by property name, so two rows with the same
				// ActivityId collide.
				ex.HasKey(new[] { nameof(ActivityTypeNumber.ActivityId) });
			});
			modelBuilder.Entity<DashboardTile>(entity =>
			{
				// The Type column decides which tile subclass a row loads as, and saving a
				// subclass writes its enum value there.
				entity.HasDiscriminator<eTileType>(tile => tile.Type)
					.HasValue<MyDayTile>(eTileType.MyDay)
					.HasValue<ActivitiesTile>(eTileType.MyActivities)
					.HasValue<MyAbsencesTile>(eTileType.MyAbsences)
					.HasValue<CalendarTile>(eTileType.Calendar)
					.HasValue<TextTile>(eTileType.Text)
					.HasValue<AbsenceApprovalTile>(eTileType.AbsenceApprovals);

				entity.Property(e => e.CanReadIds)
					.IsRequired()
					.IsUnicode(false);

				entity.Property(e => e.ConfigJSON)
					.HasColumnName("ConfigJSON");

				entity.Property(e => e.Lc)
					.HasColumnType("smalldatetime")
					.HasColumnName("LC");

				entity.Property(e => e.Lm)
					.HasColumnType("smalldatetime")
					.HasColumnName("LM");

				entity.Property(e => e.Title)
					.HasMaxLength(256)
					.IsUnicode(false);

				entity.Property(e => e.Uc).HasColumnName("UC");

				entity.Property(e => e.Um).HasColumnName("UM");

			});
			modelBuilder.Entity<DashboardTextTileContent>(entity =>
			{
				// The navigation is cast to TextTile, so content rows attach to the TextTile
				// subtype's collection rather than to every tile.
				entity.HasOne(d => (TextTile)d.DashboardTile)
					.WithMany(p => p.DashboardTextTileContents)
					.HasForeignKey(d => d.DashboardTileId)
					.HasConstraintName("FK_DashboardTextTileContents_DashboardTiles");
			});
			modelBuilder.Entity<PersonStatus>(entity =>
			{
				// The enum is stored as a byte and cast back on read.
				entity.Property(x => x.ApprovalStatus).HasConversion(v => (byte)v, v => (eStatusStatus)v);
			});
			modelBuilder.Entity<Role>(entity =>
			{
				// AutoEmpty is the sentinel, so a PrintMode still at AutoEmpty is treated as unset
				// and the database default applies on insert.
				entity.Property(e => e.PrintMode).HasDefaultValue(ts_CastPrint.AutoEmpty).HasConversion<byte>().HasSentinel(ts_CastPrint.AutoEmpty);
			});
			modelBuilder.Entity<ActivityStatus>(entity =>
			{
				entity.Property(e => e.StatusType).HasDefaultValue(null);
			});
			// This runs last, so any implementing part can override the mappings above. With no
			// implementation the call does nothing.
			UpdateModel(modelBuilder);
		}

		partial void UpdateModel(ModelBuilder modelBuilder);
	}
}
