/*
 * Season is an EF Core entity holding a named date range, a sort value and the columns Lm, Um, Lc
 * and Uc. Its collections are the inverse side of the entities that point to a season by SeasonId,
 * such as subscriptions, ticket prices and season permissions.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public partial class Season : IRequiredDateOnlyPeriod
{
    /// <summary>
    /// Period is rebuilt from StartDate and EndDate on every read, so a change to either date shows
    /// up at once, and NotMapped keeps EF Core from looking for a matching column. Both dates are
    /// non-nullable DateOnly, so a new Season yields a period from DateOnly.MinValue to
    /// DateOnly.MinValue until they are set.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public DateOnlyPeriod Period { get
    {
        return new DateOnlyPeriod(StartDate, EndDate);
    } }
    public int SeasonId { get; set; }

    public string? Name { get; set; }

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }

    public short? Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// The collections start as empty lists, so related rows can be added to a new Season without a
    /// null check, and virtual lets a derived proxy type override them.
    /// </summary>
    public virtual ICollection<BasicCastHistory> BasicCastHistories { get; set; } = new List<BasicCastHistory>();

    public virtual ICollection<ContractSeasonInformation> ContractSeasonInformations { get; set; } = new List<ContractSeasonInformation>();

    public virtual ICollection<ProductionDeparmentData> ProductionDeparmentData { get; set; } = new List<ProductionDeparmentData>();

    public virtual ICollection<ProductionInSeason> ProductionInSeasons { get; set; } = new List<ProductionInSeason>();

    public virtual ICollection<RoleSeason> RoleSeasons { get; set; } = new List<RoleSeason>();

    public virtual ICollection<SeasonOwnerGroupSetting> SeasonOwnerGroupSettings { get; set; } = new List<SeasonOwnerGroupSetting>();

    public virtual ICollection<SeasonPermission> SeasonPermissions { get; set; } = new List<SeasonPermission>();

    public virtual ICollection<SeasonSeatingPlanPriceCategory> SeasonSeatingPlanPriceCategories { get; set; } = new List<SeasonSeatingPlanPriceCategory>();

    public virtual ICollection<Subscription> Subscriptions { get; set; } = new List<Subscription>();

    public virtual ICollection<TicketPrice> TicketPrices { get; set; } = new List<TicketPrice>();
}
