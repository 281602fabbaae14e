/*
 * Configures the Entity Framework Core model for JalbenoContext by adding entity mappings,
 * database-function registrations and global query filters. The first part maps keys, column
 * types, enum conversions, a tile discriminator and database functions taking two DateOnly values.
 * The rest installs query filters that read _prm on every query. Activity-related entities are
 * limited to the season period and to owner groups with read rights. Person contact and address
 * data is gated by PersonPermissions rows, and season-bound entities by authorized season ids.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Extensions;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Data.Permissions;
using Microsoft.Extensions.Caching.Memory;
using System.Linq;
using Jalbeno.Data.Identity;
using Jalbeno.Data.Services;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data
{
    public partial class JalbenoContext : DbContext
    {

        partial void OnModelCreatingPartial(ModelBuilder modelBuilder)
        {
            //Registrieren der Aktivitäten f?r die Wizard-Pages
            modelBuilder.Entity<ActivityTypeNumber>(ex =>
            {
                // Uses ActivityId as the key for ActivityTypeNumber rows. Without a key, EF Core
                // could not track these rows or treat them as a normal entity.
                ex.HasKey(e => e.ActivityId);
            });
            // Registers the method as a database function so it can be used inside LINQ queries
            // and translated to SQL. GetMethod matches on the two DateOnly parameters, so changing
            // the method's signature breaks this lookup.
            modelBuilder.HasDbFunction(typeof(JalbenoContext).GetMethod(nameof(GetActivityTypeRehearsalNumbers), new[] { typeof(DateOnly), typeof(DateOnly) }));
            modelBuilder.HasDbFunction(typeof(JalbenoContext).GetMethod(nameof(GetActivityPerformanceNumbers), new[] { typeof(DateOnly), typeof(DateOnly) }));
            modelBuilder.HasDbFunction(typeof(JalbenoContext).GetMethod(nameof(GetActivityPerformanceNumbersAllSeasons), new[] { typeof(DateOnly), typeof(DateOnly) }));
            modelBuilder.Entity<DashboardTile>(entity =>
            {
                // Stores every tile subtype in one table and picks the subclass from the Type
                // column. For example, a row with Type = eTileType.TextTile loads as TextTile. A
                // new tile subclass needs its own HasValue entry here, or EF Core cannot map it.
                entity.HasDiscriminator(tile => tile.Type)
                      .HasValue<MyDayTile>(eTileType.MyDay)
                      .HasValue<ActivitiesTile>(eTileType.Activities)
                      .HasValue<MyAbsencesTile>(eTileType.MyAbsences)
                      .HasValue<CalendarTile>(eTileType.Calender)
                      .HasValue<TextTile>(eTileType.TextTile)
                      .HasValue<AbsenceApprovalTile>(eTileType.AbsenceApproval);
                // IsUnicode(false) maps to a non-Unicode column, so CanReadIds and the other
                // non-Unicode strings below hold only single-byte text.
                entity.Property(e => e.CanReadIds).IsRequired().IsUnicode(false);
                entity.Property(e => e.ConfigJSON)
                    .IsUnicode(false)
                    .HasColumnName("ConfigJSON");
                // smalldatetime keeps only minute precision, so seconds on LC and LM are lost when
                // saved.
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
                // Casts the navigation to TextTile so the relationship ends at
                // TextTile.DashboardTextTileContents. Text contents therefore hang only off the
                // TextTile subtype and not off the base tile.
                entity.HasOne(d => (TextTile)d.DashboardTile)
                    .WithMany(p => p.DashboardTextTileContents)
                    .HasForeignKey(d => d.DashboardTileId)
                    .HasConstraintName("FK_DashboardTextTileContents_DashboardTiles");
            });
            modelBuilder.Entity<PersonStatus>(entity =>
            {
                // Stores the enum as a byte and casts it back on read. A byte with no matching
                // eStatusStatus member still loads as that raw number.
                entity.Property(x => x.ApprovalStatus).HasConversion(v => (byte)v, v => (eStatusStatus)v);
            });
            modelBuilder.Entity<Role>(entity =>
            {
                // Keine is both the database default and the sentinel. When PrintMode equals Keine
                // on insert, EF Core leaves the column out and the database default applies, which
                // gives the same value.
                entity.Property(e => e.PrintMode)
                .HasConversion<byte>()
                .HasDefaultValue(ts_CastPrint.Keine)
                .HasSentinel(ts_CastPrint.Keine);
            });
            modelBuilder.Entity<ActivityStatus>(entity =>
            {
                // Sets an explicit null default for StatusType, so inserts do not get a non-null
                // database default.
                entity.Property(e => e.StatusType)
                .HasDefaultValue(null);
            });

            #region Data Filters
            //Alle Aktivitäten filtern sofern die SaisonId nicht innerhalb des Saisonzeitraum liegt.
            //Gefiltert werden in Katalogen, Personendatenbank, Mitarbeiterqualifikationsmanagement, Vorsprechen
            modelBuilder.Entity<Activity>().HasQueryFilter(n => n.Date <= _prm.SeasonPeriod.End && n.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Production.OwnerGroupId) && !n.IsSecret)
                );

            // Querying a dependent set directly does not apply the Activity filter, so the same
            // condition is repeated through the n.Activity navigation here and in the filters
            // below. A row stays visible only if its activity lies inside the season period and
            // the activity passes the group and secrecy test.
            modelBuilder.Entity<ActivitiesResourceObject>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            // The group test follows C# precedence: A || (B && !IsSecret). With the list from
            // argument true, secret activities also pass; with the list from argument false, only
            // non-secret ones do. For example, a secret activity whose owner group is only in the
            // false list is hidden.
            modelBuilder.Entity<ActivityAttachment>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivityCost>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivityDetail>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivityDepartmentDatum>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivityProductionFieldData>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivityScene>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<ActivitySubscription>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<Cast>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                && n.RoleId == null || (_prm.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Cast).Contains(n.Role!.OwnerGroupId) && (!n.IsSecret || _prm.GetSecreteCastUserGroupIds().Contains(n.Role!.OwnerGroupId)))
                );
            modelBuilder.Entity<JourneyTimetable>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<MeasureTypesInActivity>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );
            modelBuilder.Entity<TechnicalJob>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                );

            // Combines the activity condition with a role check. The role's owner group must be
            // among the groups returned for the Cast permission area. A secret cast row also needs
            // that group among the secret-cast groups.
            modelBuilder.Entity<Cast>().HasQueryFilter(n => n.Activity!.Date <= _prm.SeasonPeriod.End && n.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Activity.Production!.OwnerGroupId) && !n.Activity.IsSecret)
                && _prm.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Cast).Contains(n.Role!.OwnerGroupId) && (!n.IsSecret || _prm.GetSecreteCastUserGroupIds().Contains(n.Role!.OwnerGroupId))
                );

            // Reaches the activity and role through n.Cast, so a cash-command position is visible
            // only when its cast row would pass the Cast conditions.
            modelBuilder.Entity<CashCommandPosCast>().HasQueryFilter(n => n.Cast.Activity!.Date <= _prm.SeasonPeriod.End && n.Cast.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Cast.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Cast.Activity.Production!.OwnerGroupId) && !n.Cast.Activity.IsSecret)
                && _prm.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Cast).Contains(n.Cast.Role!.OwnerGroupId) && (!n.Cast.IsSecret || _prm.GetSecreteCastUserGroupIds().Contains(n.Cast.Role!.OwnerGroupId))
                );
            // Applies the same chained Cast conditions to bonuses, reached through n.Cast.
            modelBuilder.Entity<CastBonu>().HasQueryFilter(n => n.Cast.Activity!.Date <= _prm.SeasonPeriod.End && n.Cast.Activity.Date >= _prm.SeasonPeriod.Start
                && (_prm.GetUserGroupIdsWithActivityDataReadPermission(true).Contains(n.Cast.Activity.Production!.OwnerGroupId) || _prm.GetUserGroupIdsWithActivityDataReadPermission(false).Contains(n.Cast.Activity.Production!.OwnerGroupId) && !n.Cast.Activity.IsSecret)
                && _prm.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Cast).Contains(n.Cast.Role!.OwnerGroupId) && (!n.Cast.IsSecret || _prm.GetSecreteCastUserGroupIds().Contains(n.Cast.Role!.OwnerGroupId))
                );
            // BasicCast has no activity, so only the role owner-group check and the secret-cast
            // check apply, without a season-period limit.
            modelBuilder.Entity<BasicCast>().HasQueryFilter(n => _prm.GetUserGroupIds(ts_DataPermission.ts_PermissionArea.Cast).Contains(n.Role!.OwnerGroupId) && (!n.IsSecret || _prm.GetSecreteCastUserGroupIds().Contains(n.Role!.OwnerGroupId)));
            // Runs a subquery on PersonPermissions for the same PersonId, so visibility depends on
            // permission rows as well as on the contact record. A non-secret record needs a row
            // with a see or edit flag whose owner group is in the non-secret read list. The second
            // branch works for any record: it needs a secret-see or edit flag whose group is in
            // the secret read list. HasFlag passes when the flag bit is set, even if other bits
            // are set too.
            modelBuilder.Entity<PersonContactData>().HasQueryFilter(n => (
                    (!n.IsSecret
                    && PersonPermissions.Any(pp => (pp.OptionsFlag.HasFlag(ContactDataPermission.SeeContactDataNotSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.SeePersonInformationNotSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditAddress)
                            || pp.OptionsFlag.HasFlag(ContactDataPermission.EditEmail) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditFax) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditMaritalStatus)
                            || pp.OptionsFlag.HasFlag(ContactDataPermission.EditMobile) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditPhone)) &&
                                _prm.GetUserGroupIdsWithContactDataReadPermission(false).Contains(pp.OwnerGroupId) && pp.PersonId == n.PersonId)
                    ) || PersonPermissions.Any(pp => (pp.OptionsFlag.HasFlag(ContactDataPermission.SeeContactDataSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.SeePersonInformationSecret) ||
                        pp.OptionsFlag.HasFlag(ContactDataPermission.EditAddress)
                            || pp.OptionsFlag.HasFlag(ContactDataPermission.EditEmail) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditFax) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditMaritalStatus)
                            || pp.OptionsFlag.HasFlag(ContactDataPermission.EditMobile) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditPhone))
                    &&
                        _prm.GetUserGroupIdsWithContactDataReadPermission(true).Contains(pp.OwnerGroupId) && pp.PersonId == n.PersonId)
                    ));
            // Precedence makes this (!IsSecret && non-secret permission) || secret permission. A
            // secret address is therefore visible only through the second branch, while a
            // non-secret address can pass either branch. The flags checked are the
            // address-specific see flags, the person-information flags and EditInformation.
            modelBuilder.Entity<PersonAddress>().HasQueryFilter(n => !n.IsSecret 
                && PersonPermissions.Any(pp => (pp.OptionsFlag.HasFlag(ContactDataPermission.SeeAddressNotSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.SeePersonInformationNotSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditInformation))
                    && _prm.GetUserGroupIdsWithAddressDataReadPermission(false).Contains(pp.OwnerGroupId) && pp.PersonId == n.PersonId) || PersonPermissions.Any(pp => (pp.OptionsFlag.HasFlag(ContactDataPermission.SeeAddressSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.SeePersonInformationSecret) || pp.OptionsFlag.HasFlag(ContactDataPermission.EditInformation))
                    && _prm.GetUserGroupIdsWithAddressDataReadPermission(true).Contains(pp.OwnerGroupId) && pp.PersonId == n.PersonId));
            // Season-bound entities are visible only when their SeasonId is in
            // _prm.AuthorizedSeasonIds. An empty list hides every row of these sets.
            modelBuilder.Entity<Season>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<ContractSeasonInformation>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<ProductionInSeason>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<RoleSeason>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<SeasonOwnerGroupSetting>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<SeasonSeatingPlanPriceCategory>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            modelBuilder.Entity<Subscription>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            // SubscriptionProduction has no SeasonId of its own, so the check goes through its
            // Subscription.
            modelBuilder.Entity<SubscriptionProduction>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.Subscription.SeasonId));
            modelBuilder.Entity<TicketPrice>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            // SeasonPermission rows are filtered by the same authorized season ids as the seasons
            // they refer to.
            modelBuilder.Entity<SeasonPermission>().HasQueryFilter(n => _prm.AuthorizedSeasonIds.Contains(n.SeasonId));
            #endregion
        }
    }
}
