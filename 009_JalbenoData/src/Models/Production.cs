/*
 * Maps a production's stored columns (titles, default performance timing, scheduling and owner
 * references) plus navigations to the many rows that refer to it. It implements IHasGetAttachments
 * to expose its attachment rows. Its one computed flag, IsInactiv, depends on the current date as
 * well as on stored data. Collection navigations start as empty lists. Required single references
 * are set to null! and stay null until assigned or loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public partial class Production: IHasGetAttachments<ProductionAttachment> {
    /// <summary>
    /// True only when InactiveDate is set and falls on or before today's local date, and a null
    /// InactiveDate means false. Example: an InactiveDate of today gives true and tomorrow gives
    /// false, so the value can flip at midnight with no data change. It is NotMapped and reads the
    /// clock, so it has no column and is evaluated in memory.
    /// </summary>
    [NotMapped] public bool IsInactiv => InactiveDate.HasValue ? InactiveDate.Value <= DateOnly.FromDateTime(DateTime.Now) : false;

    /// <summary>
    /// Returns the ProductionAttachments collection itself, with no filtering or ordering.
    /// </summary>
    public IEnumerable<ProductionAttachment> GetAttachments() => ProductionAttachments;

    public string Title { get; set; } = null!;

    public int ProductionId { get; set; }

    public string? OriginalTitle { get; set; }

    public DateTime DefaultPerformaceDuration { get; set; }

    public int GenreId { get; set; }

    public DateOnly? PremiereDate { get; set; }

    public DateTime DefaultPerformaceStartTime { get; set; }

    public int DailyScheduleRehearsalSectionId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? Identifier { get; set; }

    public string? ProductionCode { get; set; }

    public int OwnerGroupId { get; set; }

    public string? FormatSettings { get; set; }

    public int? PerformanceStageId { get; set; }

    public int? WorkVersionId { get; set; }

    public byte ProductionType { get; set; }

    /// <summary>
    /// This is the only stored input to IsInactiv. A past or current date deactivates the
    /// production at once, and a future date takes effect on that day.
    /// </summary>
    public DateOnly? InactiveDate { get; set; }

    public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();

    public virtual ICollection<ContractEngagement> ContractEngagements { get; set; } = new List<ContractEngagement>();

    public virtual ICollection<CostUnitProduction> CostUnitProductions { get; set; } = new List<CostUnitProduction>();

    public virtual ICollection<CostUnit> CostUnits { get; set; } = new List<CostUnit>();

    public virtual ICollection<CountDown> CountDowns { get; set; } = new List<CountDown>();

    public virtual DailyScheduleSection DailyScheduleRehearsalSection { get; set; } = null!;

    public virtual Genre Genre { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual Location? PerformanceStage { get; set; }

    public virtual ProductionDetail ProductionDetail { get; set; } = null!;

    public virtual ICollection<ProductionAttachment> ProductionAttachments { get; set; } = new List<ProductionAttachment>();

    public virtual ICollection<ProductionBonu> ProductionBonus { get; set; } = new List<ProductionBonu>();

    public virtual ICollection<ProductionCost> ProductionCosts { get; set; } = new List<ProductionCost>();

    public virtual ICollection<ProductionDeparmentData> ProductionDeparmentData { get; set; } = new List<ProductionDeparmentData>();

    public virtual ICollection<ProductionFieldData> ProductionFieldData { get; set; } = new List<ProductionFieldData>();

    public virtual ICollection<ProductionInSeason> ProductionInSeasons { get; set; } = new List<ProductionInSeason>();

    public virtual ICollection<ProductionPartner> ProductionPartners { get; set; } = new List<ProductionPartner>();

    public virtual ICollection<ProductionResource> ProductionResources { get; set; } = new List<ProductionResource>();

    public virtual ICollection<ProductionSetItem> ProductionSetItems { get; set; } = new List<ProductionSetItem>();

    /// <summary>
    /// The two ProductionTimeFlow collections are separate relationships of the same type.
    /// ChildProductions and Productions are distinct navigations and must not be swapped.
    /// </summary>
    public virtual ICollection<ProductionTimeFlow> ProductionTimeFlowChildProductions { get; set; } = new List<ProductionTimeFlow>();

    public virtual ICollection<ProductionTimeFlow> ProductionTimeFlowProductions { get; set; } = new List<ProductionTimeFlow>();

    public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();

    public virtual ICollection<ResourceObjectBorrowSet> ResourceObjectBorrowSets { get; set; } = new List<ResourceObjectBorrowSet>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

    public virtual WorkVersion? WorkVersion { get; set; }
}
