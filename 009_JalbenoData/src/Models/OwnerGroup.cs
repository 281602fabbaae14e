/*
 * Represents an owner group that many other record kinds hang off through its collections, each of
 * which starts as an empty list. Besides a name, description and sort order, it keeps three
 * optional dates, module and cast settings, and two required default status ids. The navigations
 * for those status ids start as null. MainOwnerGroupId is a bare nullable id with no navigation in
 * this class.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class OwnerGroup
{
    public int OwnerGroupId { get; set; }

    /// <summary>
    /// Non-nullable but initialised to null!, so it holds null until assigned and must be set
    /// before it is read as a real string.
    /// </summary>
    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    /// <summary>
    /// A DateOnly? holds a calendar date with no time part; null means no date is set. The same
    /// holds for CountDownDate and WebPublishLockingDate.
    /// </summary>
    public DateOnly? ActivityLockingDate { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public short Sort { get; set; }

    public short Modul { get; set; }

    public DateOnly? CountDownDate { get; set; }

    /// <summary>
    /// Both default status ids are non-nullable ints, so every row carries one of each. Their
    /// navigations, DefaultPerformanceCastStatus and DefaultActivityStatus, start as null! and must
    /// be loaded or assigned before use.
    /// </summary>
    public int DefaultPerformanceCastStatusId { get; set; }

    public int DefaultActivityStatusId { get; set; }

    public DateOnly? WebPublishLockingDate { get; set; }

    /// <summary>
    /// A nullable int with no matching navigation property here, so any related row has to be
    /// fetched by this id.
    /// </summary>
    public int? MainOwnerGroupId { get; set; }

    /// <summary>
    /// Stored as a byte, so only values 0 to 255 fit.
    /// </summary>
    public byte VacantCastCalculation { get; set; }

    public bool BasicCastPerSeason { get; set; }

    public string? Description { get; set; }

    public short ResourceModule { get; set; }

    /// <summary>
    /// Every collection below starts as a new empty List, so code can add to or enumerate a fresh
    /// OwnerGroup without a null check. Each setter still allows the whole collection to be
    /// replaced, including with null.
    /// </summary>
    public virtual ICollection<ActivityTypeGroup> ActivityTypeGroups { get; set; } = new List<ActivityTypeGroup>();

    public virtual ICollection<Attachment> Attachments { get; set; } = new List<Attachment>();

    public virtual ICollection<AuditionType> AuditionTypes { get; set; } = new List<AuditionType>();

    public virtual ICollection<CashCommand> CashCommands { get; set; } = new List<CashCommand>();

    public virtual ICollection<CheckListItem> CheckListItems { get; set; } = new List<CheckListItem>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<CostCenterOwnerGroup> CostCenterOwnerGroups { get; set; } = new List<CostCenterOwnerGroup>();

    public virtual ICollection<CostPlan> CostPlans { get; set; } = new List<CostPlan>();

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();

    public virtual ICollection<ExportProfile> ExportProfiles { get; set; } = new List<ExportProfile>();

    public virtual ICollection<Invoice> Invoices { get; set; } = new List<Invoice>();

    public virtual ICollection<OwnerGroupSetting> OwnerGroupSettings { get; set; } = new List<OwnerGroupSetting>();

    public virtual ICollection<Person> People { get; set; } = new List<Person>();

    public virtual ICollection<Permission> Permissions { get; set; } = new List<Permission>();

    public virtual ICollection<PersonAdditionalDataType> PersonAdditionalDataTypes { get; set; } = new List<PersonAdditionalDataType>();

    public virtual ICollection<PersonMemo> PersonMemos { get; set; } = new List<PersonMemo>();

    public virtual ICollection<PersonPermission> PersonPermissions { get; set; } = new List<PersonPermission>();

    public virtual ICollection<PlanLayout> PlanLayouts { get; set; } = new List<PlanLayout>();

    public virtual ICollection<ProductionAttachment> ProductionAttachments { get; set; } = new List<ProductionAttachment>();

    public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();

    public virtual ICollection<ProductionTemplate> ProductionTemplates { get; set; } = new List<ProductionTemplate>();

    public virtual ICollection<Production> Productions { get; set; } = new List<Production>();

    public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();

    public virtual ICollection<ResourceContainer> ResourceContainers { get; set; } = new List<ResourceContainer>();

    public virtual ICollection<ResourceObjectBorrowSet> ResourceObjectBorrowSets { get; set; } = new List<ResourceObjectBorrowSet>();

    public virtual ICollection<Resource> Resources { get; set; } = new List<Resource>();

    public virtual ICollection<RoleType> RoleTypes { get; set; } = new List<RoleType>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

    public virtual ICollection<SeasonOwnerGroupSetting> SeasonOwnerGroupSettings { get; set; } = new List<SeasonOwnerGroupSetting>();

    public virtual ICollection<TourValidationStatus> TourValidationStatuses { get; set; } = new List<TourValidationStatus>();

    public virtual ICollection<Tour> Tours { get; set; } = new List<Tour>();

    public virtual ICollection<Travel> Travels { get; set; } = new List<Travel>();

    public virtual ActivityStatus DefaultActivityStatus { get; set; } = null!;

    public virtual CastStatus DefaultPerformanceCastStatus { get; set; } = null!;

    public virtual ICollection<User> Users { get; set; } = new List<User>();
}
