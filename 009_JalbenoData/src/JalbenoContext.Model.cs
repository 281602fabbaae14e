/*
 * Configures the Entity Framework Core context for a PostgreSQL database. The constructors take
 * the provider options, the current user's permissions and an optional HTTP context accessor, and
 * the sets and three table-valued functions answer the queries. Every call to SaveChanges or
 * SaveChangesAsync passes through BeforeSave. That step writes the time and the signed-in user's
 * id into the audit columns of added and modified rows. Once the database write succeeds, the
 * captured change list goes to JalbenoContextChannel. OnModelCreating first states what the
 * conventions cannot infer, then runs the model-wide passes MapAuditColumns and MapSqlServerTypes,
 * which therefore also cover everything declared before them.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Extensions;
using Jalbeno.Data.Identity;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.Data;

/// <summary>
/// The scaffolded part of the context: constructors, one DbSet per table (named as the table), the
/// table functions and the mapping the conventions do not find. The query filters are in JalbenoContext.cs.
/// </summary>
public partial class JalbenoContext : DbContext
{
    /// <summary>Rights of the user the context works for; the query filters read them.</summary>
    private readonly UserPermissions _prm;

    /// <summary>
    /// Supplies the signed-in user for the audit stamps. It is null when the context is built
    /// without an accessor, and even when it is set, its HttpContext is null outside a request; in
    /// both cases the rows get no user id.
    /// </summary>
    private readonly IHttpContextAccessor? _httpContextAccessor;

    /// <summary>
    /// Constructor that takes only the options: it uses a fresh default UserPermissions and no
    /// accessor. BeforeSave therefore never finds a user, and SetUser writes null, or 0 into audit
    /// user columns that take no NULL.
    /// </summary>
    public JalbenoContext(DbContextOptions<JalbenoContext> options)
        : this(options, new UserPermissions(), null)
    {
    }

    /// <summary>
    /// Keeps both arguments, as given, for the lifetime of this context, and passes the provider
    /// options on to DbContext. The query filters read the permission object stored here, so
    /// whatever is passed in decides what they let through.
    /// </summary>
    public JalbenoContext(DbContextOptions<JalbenoContext> options, UserPermissions userPermissions, IHttpContextAccessor? httpContextAccessor)
        : base(options)
    {
        _prm = userPermissions;
        _httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// Each set is virtual, so a derived context or a test double can override it. EF Core assigns
    /// these auto-properties when the context is created. By convention each maps to a table named
    /// like the property, unless OnModelCreating sets another name, as it does for the absence
    /// tables, Outbox and PersonStatus.
    /// </summary>
    public virtual DbSet<AbsenceConfig> AbsenceConfigs { get; set; }
    public virtual DbSet<AbsenceEvent> AbsenceEvents { get; set; }
    public virtual DbSet<AbsenceLeaveRequestApprover> AbsenceLeaveRequestApprovers { get; set; }
    public virtual DbSet<AbsenceStream> AbsenceStreams { get; set; }
    public virtual DbSet<ActivitiesResourceObject> ActivitiesResourceObjects { get; set; }
    public virtual DbSet<Activity> Activities { get; set; }
    public virtual DbSet<ActivityAttachment> ActivityAttachments { get; set; }
    public virtual DbSet<ActivityCost> ActivityCosts { get; set; }
    public virtual DbSet<ActivityDepartmentDatum> ActivityDepartmentData { get; set; }
    public virtual DbSet<ActivityDetail> ActivityDetails { get; set; }
    public virtual DbSet<ActivityHistory> ActivityHistories { get; set; }
    public virtual DbSet<ActivityProductionFieldData> ActivityProductionFieldData { get; set; }
    public virtual DbSet<ActivityScene> ActivityScenes { get; set; }
    public virtual DbSet<ActivityStatus> ActivityStatuses { get; set; }
    public virtual DbSet<ActivitySubscription> ActivitySubscriptions { get; set; }
    public virtual DbSet<ActivityType> ActivityTypes { get; set; }
    public virtual DbSet<ActivityTypeGroup> ActivityTypeGroups { get; set; }
    public virtual DbSet<ActivityTypeResourceType> ActivityTypeResourceTypes { get; set; }
    public virtual DbSet<AllocationGroup> AllocationGroups { get; set; }
    public virtual DbSet<Attachment> Attachments { get; set; }
    public virtual DbSet<Audition> Auditions { get; set; }
    public virtual DbSet<AuditionFieldData> AuditionFieldData { get; set; }
    public virtual DbSet<AuditionFieldType> AuditionFieldTypes { get; set; }
    public virtual DbSet<AuditionType> AuditionTypes { get; set; }
    public virtual DbSet<AuditionTypesAuditionFieldType> AuditionTypesAuditionFieldTypes { get; set; }
    public virtual DbSet<AuditionsWorkRole> AuditionsWorkRoles { get; set; }
    public virtual DbSet<BankAccount> BankAccounts { get; set; }
    public virtual DbSet<BasicCast> BasicCasts { get; set; }
    public virtual DbSet<BasicCastHistory> BasicCastHistories { get; set; }
    public virtual DbSet<BlockedBudgetItem> BlockedBudgetItems { get; set; }
    public virtual DbSet<BodyMeasure> BodyMeasures { get; set; }
    public virtual DbSet<BodyMeasureCategory> BodyMeasureCategories { get; set; }
    public virtual DbSet<BodyMeasurement> BodyMeasurements { get; set; }
    public virtual DbSet<BodyMeasurementData> BodyMeasurementData { get; set; }
    public virtual DbSet<Bonus> Bonuses { get; set; }
    public virtual DbSet<BonusDefaultAmount> BonusDefaultAmounts { get; set; }
    public virtual DbSet<BonusDutyRosterData> BonusDutyRosterData { get; set; }
    public virtual DbSet<BonusInDepartment> BonusInDepartments { get; set; }
    public virtual DbSet<Budget> Budgets { get; set; }
    public virtual DbSet<BudgetItem> BudgetItems { get; set; }
    public virtual DbSet<BudgetPeriod> BudgetPeriods { get; set; }
    public virtual DbSet<Calendar> Calendars { get; set; }
    public virtual DbSet<CashCommand> CashCommands { get; set; }
    public virtual DbSet<CashCommandPos> CashCommandPos { get; set; }
    public virtual DbSet<CashCommandPosCast> CashCommandPosCasts { get; set; }
    public virtual DbSet<CashCommandPosContractDate> CashCommandPosContractDates { get; set; }
    public virtual DbSet<Cast> Casts { get; set; }
    public virtual DbSet<CastBonu> CastBonus { get; set; }
    public virtual DbSet<CastConflictsExclude> CastConflictsExcludes { get; set; }
    public virtual DbSet<CastCredit> CastCredits { get; set; }
    public virtual DbSet<CastCreditType> CastCreditTypes { get; set; }
    public virtual DbSet<CastHistory> CastHistories { get; set; }
    public virtual DbSet<CastRule> CastRules { get; set; }
    public virtual DbSet<CastStatus> CastStatuses { get; set; }
    public virtual DbSet<Chat> Chats { get; set; }
    public virtual DbSet<ChatMember> ChatMembers { get; set; }
    public virtual DbSet<ChatPost> ChatPosts { get; set; }
    public virtual DbSet<ChatPostAttachment> ChatPostAttachments { get; set; }
    public virtual DbSet<CheckListItem> CheckListItems { get; set; }
    public virtual DbSet<CheckListItemTemplate> CheckListItemTemplates { get; set; }
    public virtual DbSet<CheckListTemplate> CheckListTemplates { get; set; }
    public virtual DbSet<Cleaning> Cleanings { get; set; }
    public virtual DbSet<CleaningCost> CleaningCosts { get; set; }
    public virtual DbSet<CleaningType> CleaningTypes { get; set; }
    public virtual DbSet<CommunicationType> CommunicationTypes { get; set; }
    public virtual DbSet<Computer> Computers { get; set; }
    public virtual DbSet<Contract> Contracts { get; set; }
    public virtual DbSet<ContractApprovalStatus> ContractApprovalStatuses { get; set; }
    public virtual DbSet<ContractBonu> ContractBonus { get; set; }
    public virtual DbSet<ContractConfirmation> ContractConfirmations { get; set; }
    public virtual DbSet<ContractDate> ContractDates { get; set; }
    public virtual DbSet<ContractDateConfirmation> ContractDateConfirmations { get; set; }
    public virtual DbSet<ContractDateMaturity> ContractDateMaturities { get; set; }
    public virtual DbSet<ContractDateStatus> ContractDateStatuses { get; set; }
    public virtual DbSet<ContractDepartment> ContractDepartments { get; set; }
    public virtual DbSet<ContractDetail> ContractDetails { get; set; }
    public virtual DbSet<ContractDocumentAttachment> ContractDocumentAttachments { get; set; }
    public virtual DbSet<ContractEngagement> ContractEngagements { get; set; }
    public virtual DbSet<ContractField> ContractFields { get; set; }
    public virtual DbSet<ContractFieldType> ContractFieldTypes { get; set; }
    public virtual DbSet<ContractMeasureGroup> ContractMeasureGroups { get; set; }
    public virtual DbSet<ContractPartTimePeriod> ContractPartTimePeriods { get; set; }
    public virtual DbSet<ContractQualificationPerson> ContractQualificationPeople { get; set; }
    public virtual DbSet<ContractSalaryRule> ContractSalaryRules { get; set; }
    public virtual DbSet<ContractSeasonInformation> ContractSeasonInformations { get; set; }
    public virtual DbSet<ContractTracking> ContractTrackings { get; set; }
    public virtual DbSet<ContractTrackingFlowsheet> ContractTrackingFlowsheets { get; set; }
    public virtual DbSet<ContractTrackingWorkflow> ContractTrackingWorkflows { get; set; }
    public virtual DbSet<ContractType> ContractTypes { get; set; }
    public virtual DbSet<ContractTypePeriod> ContractTypePeriods { get; set; }
    public virtual DbSet<ContractTypesContractFieldType> ContractTypesContractFieldTypes { get; set; }
    public virtual DbSet<ContractTypesTemplate> ContractTypesTemplates { get; set; }
    public virtual DbSet<ContractWorkingTimeModel> ContractWorkingTimeModels { get; set; }
    public virtual DbSet<CostCenter> CostCenters { get; set; }
    public virtual DbSet<CostCenterOwnerGroup> CostCenterOwnerGroups { get; set; }
    public virtual DbSet<CostPlan> CostPlans { get; set; }
    public virtual DbSet<CostPlanPosition> CostPlanPositions { get; set; }
    public virtual DbSet<CostType> CostTypes { get; set; }
    public virtual DbSet<CostUnit> CostUnits { get; set; }
    public virtual DbSet<CostUnitProduction> CostUnitProductions { get; set; }
    public virtual DbSet<CostUnitWorkingTime> CostUnitWorkingTimes { get; set; }
    public virtual DbSet<CountDown> CountDowns { get; set; }
    public virtual DbSet<CountDownRole> CountDownRoles { get; set; }
    public virtual DbSet<CountDownType> CountDownTypes { get; set; }
    public virtual DbSet<Country> Countries { get; set; }
    public virtual DbSet<Currency> Currencies { get; set; }
    public virtual DbSet<DailyScheduleSection> DailyScheduleSections { get; set; }
    public virtual DbSet<DashboardTileAttachment> DashboardTileAttachments { get; set; }
    public virtual DbSet<DayNote> DayNotes { get; set; }
    public virtual DbSet<DayNoteCategory> DayNoteCategories { get; set; }
    public virtual DbSet<Department> Departments { get; set; }
    public virtual DbSet<DepartmentCollective> DepartmentCollectives { get; set; }
    public virtual DbSet<DepartmentGroup> DepartmentGroups { get; set; }
    public virtual DbSet<DepartmentMailingList> DepartmentMailingLists { get; set; }
    public virtual DbSet<DepartmentRequiredMeasureType> DepartmentRequiredMeasureTypes { get; set; }
    public virtual DbSet<DispoLayout> DispoLayouts { get; set; }
    public virtual DbSet<DispoLayoutColumn> DispoLayoutColumns { get; set; }
    public virtual DbSet<DutyCashCommandPo> DutyCashCommandPos { get; set; }
    public virtual DbSet<DutyRoster> DutyRosters { get; set; }
    public virtual DbSet<DutyRosterPeriod> DutyRosterPeriods { get; set; }
    public virtual DbSet<DutyRosterPeriodStatus> DutyRosterPeriodStatuses { get; set; }
    public virtual DbSet<DutyRosterPrintLayout> DutyRosterPrintLayouts { get; set; }
    public virtual DbSet<DutyRosterReleaseModel> DutyRosterReleaseModels { get; set; }
    public virtual DbSet<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflows { get; set; }
    public virtual DbSet<DutyRosterType> DutyRosterTypes { get; set; }
    public virtual DbSet<DutyShift> DutyShifts { get; set; }
    public virtual DbSet<EntitlementRule> EntitlementRules { get; set; }
    public virtual DbSet<EntitlementRuleModel> EntitlementRuleModels { get; set; }
    public virtual DbSet<ExportProfile> ExportProfiles { get; set; }
    public virtual DbSet<FormulaConfiguration> FormulaConfigurations { get; set; }
    public virtual DbSet<Genre> Genres { get; set; }
    public virtual DbSet<HistoryConfirmation> HistoryConfirmations { get; set; }
    public virtual DbSet<Holiday> Holidays { get; set; }
    public virtual DbSet<HolidayCompensationRule> HolidayCompensationRules { get; set; }
    public virtual DbSet<HolidayCompensationRuleSet> HolidayCompensationRuleSets { get; set; }
    public virtual DbSet<Invoice> Invoices { get; set; }
    public virtual DbSet<InvoicePosition> InvoicePositions { get; set; }
    public virtual DbSet<Job> Jobs { get; set; }
    public virtual DbSet<JourneyGroup> JourneyGroups { get; set; }
    public virtual DbSet<JourneyGroupBranch> JourneyGroupBranches { get; set; }
    public virtual DbSet<JourneyTimetable> JourneyTimetables { get; set; }
    public virtual DbSet<JourneyTimetableProductionDefault> JourneyTimetableProductionDefaults { get; set; }
    public virtual DbSet<Location> Locations { get; set; }
    public virtual DbSet<LocationAttachment> LocationAttachments { get; set; }
    public virtual DbSet<LocationGroup> LocationGroups { get; set; }
    public virtual DbSet<LocationRate> LocationRates { get; set; }
    public virtual DbSet<Log> Logs { get; set; }
    public virtual DbSet<LoginLog> LoginLogs { get; set; }
    public virtual DbSet<MailingList> MailingLists { get; set; }
    public virtual DbSet<MailingListAdditionalDataRule> MailingListAdditionalDataRules { get; set; }
    public virtual DbSet<MailingListEntry> MailingListEntries { get; set; }
    public virtual DbSet<MainGenre> MainGenres { get; set; }
    public virtual DbSet<MeasureGroup> MeasureGroups { get; set; }
    public virtual DbSet<MeasureGroupContent> MeasureGroupContents { get; set; }
    public virtual DbSet<MeasureParticipation> MeasureParticipations { get; set; }
    public virtual DbSet<MeasureParticipationAttachment> MeasureParticipationAttachments { get; set; }
    public virtual DbSet<MeasureType> MeasureTypes { get; set; }
    public virtual DbSet<MeasureTypeAttachment> MeasureTypeAttachments { get; set; }
    public virtual DbSet<MeasureTypeCategory> MeasureTypeCategories { get; set; }
    public virtual DbSet<MeasureTypePriority> MeasureTypePriorities { get; set; }
    public virtual DbSet<MeasureTypesInActivity> MeasureTypesInActivities { get; set; }
    public virtual DbSet<MonetaryValueType> MonetaryValueTypes { get; set; }
    public virtual DbSet<Nvdata> Nvdata { get; set; }
    public virtual DbSet<Order> Orders { get; set; }
    public virtual DbSet<OrderApprovalStatus> OrderApprovalStatuses { get; set; }
    public virtual DbSet<OrderAttachment> OrderAttachments { get; set; }
    public virtual DbSet<OrderDeliveryStatusType> OrderDeliveryStatusTypes { get; set; }
    public virtual DbSet<OrderHistory> OrderHistories { get; set; }
    public virtual DbSet<OrderPaymentStatusType> OrderPaymentStatusTypes { get; set; }
    public virtual DbSet<OrderPos> OrderPos { get; set; }
    public virtual DbSet<OrderTraveler> OrderTravelers { get; set; }
    public virtual DbSet<OrderValidationApprovalStatus> OrderValidationApprovalStatuses { get; set; }
    public virtual DbSet<OrderValidationType> OrderValidationTypes { get; set; }
    public virtual DbSet<Outbox> Outboxes { get; set; }
    public virtual DbSet<OwnerGroup> OwnerGroups { get; set; }
    public virtual DbSet<OwnerGroupSetting> OwnerGroupSettings { get; set; }
    public virtual DbSet<Permission> Permissions { get; set; }
    public virtual DbSet<PersContractValidationStatus> PersContractValidationStatuses { get; set; }
    public virtual DbSet<PersContractValidationType> PersContractValidationTypes { get; set; }
    public virtual DbSet<PersoParameter> PersoParameters { get; set; }
    public virtual DbSet<Person> Persons { get; set; }
    public virtual DbSet<PersonAdditionalData> PersonAdditionalData { get; set; }
    public virtual DbSet<PersonAdditionalDataType> PersonAdditionalDataTypes { get; set; }
    public virtual DbSet<PersonAddress> PersonAddresses { get; set; }
    public virtual DbSet<PersonAttachment> PersonAttachments { get; set; }
    public virtual DbSet<PersonAttachmentCategory> PersonAttachmentCategories { get; set; }
    public virtual DbSet<PersonCategory> PersonCategories { get; set; }
    public virtual DbSet<PersonContactData> PersonContactData { get; set; }
    public virtual DbSet<PersonDetail> PersonDetails { get; set; }
    public virtual DbSet<PersonEmployee> PersonEmployees { get; set; }
    public virtual DbSet<PersonFeeNote> PersonFeeNotes { get; set; }
    public virtual DbSet<PersonField> PersonFields { get; set; }
    public virtual DbSet<PersonFieldData> PersonFieldData { get; set; }
    public virtual DbSet<PersonInCategory> PersonInCategories { get; set; }
    public virtual DbSet<PersonMemo> PersonMemos { get; set; }
    public virtual DbSet<PersonMemoType> PersonMemoTypes { get; set; }
    public virtual DbSet<PersonPermission> PersonPermissions { get; set; }
    public virtual DbSet<PersonRelation> PersonRelations { get; set; }
    public virtual DbSet<PersonRequiredMeasureType> PersonRequiredMeasureTypes { get; set; }
    public virtual DbSet<PersonStatus> PersonStatuses { get; set; }
    public virtual DbSet<PersonStatusType> PersonStatusTypes { get; set; }
    public virtual DbSet<PlanColumn> PlanColumns { get; set; }
    public virtual DbSet<PlanColumnContent> PlanColumnContents { get; set; }
    public virtual DbSet<PlanExport> PlanExports { get; set; }
    public virtual DbSet<PlanLayout> PlanLayouts { get; set; }
    public virtual DbSet<PlanPermissionSetting> PlanPermissionSettings { get; set; }
    public virtual DbSet<PriceCategory> PriceCategories { get; set; }
    public virtual DbSet<Production> Productions { get; set; }
    public virtual DbSet<ProductionCastRole> ProductionCastRoles { get; set; }
    public virtual DbSet<ProductionAttachment> ProductionAttachments { get; set; }
    public virtual DbSet<ProductionAttachmentCategory> ProductionAttachmentCategories { get; set; }
    public virtual DbSet<ProductionBonu> ProductionBonus { get; set; }
    public virtual DbSet<ProductionCost> ProductionCosts { get; set; }
    public virtual DbSet<ProductionCostType> ProductionCostTypes { get; set; }
    public virtual DbSet<ProductionDeparmentData> ProductionDeparmentData { get; set; }
    public virtual DbSet<ProductionDetail> ProductionDetails { get; set; }
    public virtual DbSet<ProductionFieldData> ProductionFieldData { get; set; }
    public virtual DbSet<ProductionFieldType> ProductionFieldTypes { get; set; }
    public virtual DbSet<ProductionInSeason> ProductionInSeasons { get; set; }
    public virtual DbSet<ProductionPartner> ProductionPartners { get; set; }
    public virtual DbSet<ProductionResource> ProductionResources { get; set; }
    public virtual DbSet<ProductionSet> ProductionSets { get; set; }
    public virtual DbSet<ProductionSetItem> ProductionSetItems { get; set; }
    public virtual DbSet<ProductionTaskDependencyTemplate> ProductionTaskDependencyTemplates { get; set; }
    public virtual DbSet<ProductionTaskTemplate> ProductionTaskTemplates { get; set; }
    public virtual DbSet<ProductionTemplate> ProductionTemplates { get; set; }
    public virtual DbSet<ProductionTimeFlow> ProductionTimeFlows { get; set; }
    public virtual DbSet<ProjectTask> ProjectTasks { get; set; }
    public virtual DbSet<ProjectTaskDependency> ProjectTaskDependencies { get; set; }
    public virtual DbSet<ProjectTaskMember> ProjectTaskMembers { get; set; }
    public virtual DbSet<ProjectTaskType> ProjectTaskTypes { get; set; }
    public virtual DbSet<Qualification> Qualifications { get; set; }
    public virtual DbSet<QualificationCategory> QualificationCategories { get; set; }
    public virtual DbSet<QualificationPerson> QualificationPeople { get; set; }
    public virtual DbSet<QualificationRequiredMeasureType> QualificationRequiredMeasureTypes { get; set; }
    public virtual DbSet<QualificationRole> QualificationRoles { get; set; }
    public virtual DbSet<Rapport> Rapports { get; set; }
    public virtual DbSet<RapportColumn> RapportColumns { get; set; }
    public virtual DbSet<Reminder> Reminders { get; set; }
    public virtual DbSet<RepertoireCategory> RepertoireCategories { get; set; }
    public virtual DbSet<Resource> Resources { get; set; }
    public virtual DbSet<ResourceAttachment> ResourceAttachments { get; set; }
    public virtual DbSet<ResourceBlockPeriod> ResourceBlockPeriods { get; set; }
    public virtual DbSet<ResourceContainer> ResourceContainers { get; set; }
    public virtual DbSet<ResourceContainerAttachment> ResourceContainerAttachments { get; set; }
    public virtual DbSet<ResourceContainerAttachmentsCategory> ResourceContainerAttachmentsCategories { get; set; }
    public virtual DbSet<ResourceCreationPartList> ResourceCreationPartLists { get; set; }
    public virtual DbSet<ResourceFieldData> ResourceFieldData { get; set; }
    public virtual DbSet<ResourceFieldType> ResourceFieldTypes { get; set; }
    public virtual DbSet<ResourceInContainer> ResourceInContainers { get; set; }
    public virtual DbSet<ResourceObject> ResourceObjects { get; set; }
    public virtual DbSet<ResourceObjectAttachment> ResourceObjectAttachments { get; set; }
    public virtual DbSet<ResourceObjectBorrow> ResourceObjectBorrows { get; set; }
    public virtual DbSet<ResourceObjectBorrowSet> ResourceObjectBorrowSets { get; set; }
    public virtual DbSet<ResourceObjectCondition> ResourceObjectConditions { get; set; }
    public virtual DbSet<ResourceObjectField> ResourceObjectFields { get; set; }
    public virtual DbSet<ResourceObjectFieldData> ResourceObjectFieldData { get; set; }
    public virtual DbSet<ResourceObjectInsurance> ResourceObjectInsurances { get; set; }
    public virtual DbSet<ResourceObjectMonetaryValue> ResourceObjectMonetaryValues { get; set; }
    public virtual DbSet<ResourceObjectPerson> ResourceObjectPeople { get; set; }
    public virtual DbSet<ResourceType> ResourceTypes { get; set; }
    public virtual DbSet<ResourceTypeCategory> ResourceTypeCategories { get; set; }
    public virtual DbSet<Role> Roles { get; set; }
    public virtual DbSet<RoleBonu> RoleBonus { get; set; }
    public virtual DbSet<RoleCastLink> RoleCastLinks { get; set; }
    public virtual DbSet<RoleCategory> RoleCategories { get; set; }
    public virtual DbSet<RoleJobStep> RoleJobSteps { get; set; }
    public virtual DbSet<RoleJobStepAttachment> RoleJobStepAttachments { get; set; }
    public virtual DbSet<RoleJobStepCategory> RoleJobStepCategories { get; set; }
    public virtual DbSet<RolePositionInfo> RolePositionInfo { get; set; }
    public virtual DbSet<RoleProposal> RoleProposals { get; set; }
    public virtual DbSet<RoleSeason> RoleSeasons { get; set; }
    public virtual DbSet<RoleType> RoleTypes { get; set; }
    public virtual DbSet<RoleTypeCategory> RoleTypeCategories { get; set; }
    public virtual DbSet<RolesScene> RolesScenes { get; set; }
    public virtual DbSet<RuleCriteriaSelection> RuleCriteriaSelections { get; set; }
    public virtual DbSet<SalaryLevel> SalaryLevels { get; set; }
    public virtual DbSet<SalaryLevelData> SalaryLevelData { get; set; }
    public virtual DbSet<SaleState> SaleStates { get; set; }
    public virtual DbSet<Salutation> Salutations { get; set; }
    public virtual DbSet<Scene> Scenes { get; set; }
    public virtual DbSet<SchoolHoliday> SchoolHolidays { get; set; }
    public virtual DbSet<Season> Seasons { get; set; }
    public virtual DbSet<SeasonOwnerGroupSetting> SeasonOwnerGroupSettings { get; set; }
    public virtual DbSet<SeasonPermission> SeasonPermissions { get; set; }
    public virtual DbSet<SeasonSeatingPlanPriceCategory> SeasonSeatingPlanPriceCategories { get; set; }
    public virtual DbSet<SeatGroup> SeatGroups { get; set; }
    public virtual DbSet<SeatingPlan> SeatingPlans { get; set; }
    public virtual DbSet<SeatingPlanPriceCategory> SeatingPlanPriceCategories { get; set; }
    public virtual DbSet<Serienbrief> Serienbriefs { get; set; }
    public virtual DbSet<Setting> Settings { get; set; }
    public virtual DbSet<ShiftType> ShiftTypes { get; set; }
    public virtual DbSet<StageDetail> StageDetails { get; set; }
    public virtual DbSet<Subscription> Subscriptions { get; set; }
    public virtual DbSet<SubscriptionGroup> SubscriptionGroups { get; set; }
    public virtual DbSet<SubscriptionProduction> SubscriptionProductions { get; set; }
    public virtual DbSet<SubscriptionType> SubscriptionTypes { get; set; }
    public virtual DbSet<Taxes> Taxes { get; set; }
    public virtual DbSet<TechnicalJob> TechnicalJobs { get; set; }
    public virtual DbSet<Template> Templates { get; set; }
    public virtual DbSet<TicketPrice> TicketPrices { get; set; }
    public virtual DbSet<TimeAccount> TimeAccounts { get; set; }
    public virtual DbSet<TimeAccountBudget> TimeAccountBudgets { get; set; }
    public virtual DbSet<TimeAccountMonthValue> TimeAccountMonthValues { get; set; }
    public virtual DbSet<TimeAccountTarifSetting> TimeAccountTarifSettings { get; set; }
    public virtual DbSet<TimeAccountUsage> TimeAccountUsages { get; set; }
    public virtual DbSet<Tour> Tours { get; set; }
    public virtual DbSet<TourAttachment> TourAttachments { get; set; }
    public virtual DbSet<TourStatus> TourStatuses { get; set; }
    public virtual DbSet<TourValidationStatus> TourValidationStatuses { get; set; }
    public virtual DbSet<ToursBonuse> ToursBonuses { get; set; }
    public virtual DbSet<ToursContract> ToursContracts { get; set; }
    public virtual DbSet<ToursCost> ToursCosts { get; set; }
    public virtual DbSet<ToursInventoryItem> ToursInventoryItems { get; set; }
    public virtual DbSet<Travel> Travels { get; set; }
    public virtual DbSet<TravelStep> TravelSteps { get; set; }
    public virtual DbSet<TravelStepAttachment> TravelStepAttachments { get; set; }
    public virtual DbSet<TravelStepFieldData> TravelStepFieldData { get; set; }
    public virtual DbSet<TravelStepFieldType> TravelStepFieldTypes { get; set; }
    public virtual DbSet<TravelStepStatus> TravelStepStatuses { get; set; }
    public virtual DbSet<TravelStepTemplate> TravelStepTemplates { get; set; }
    public virtual DbSet<TravelStepType> TravelStepTypes { get; set; }
    public virtual DbSet<TravelStepsTemplateStep> TravelStepsTemplateSteps { get; set; }
    public virtual DbSet<UpdateLog> UpdateLogs { get; set; }
    public virtual DbSet<User> Users { get; set; }
    public virtual DbSet<UserAuthenticationFactor> UserAuthenticationFactors { get; set; }
    public virtual DbSet<UserFeature> UserFeatures { get; set; }
    public virtual DbSet<UserFeatureDefault> UserFeatureDefaults { get; set; }
    public virtual DbSet<UserGroupMember> UserGroupMembers { get; set; }
    public virtual DbSet<UserLicense> UserLicenses { get; set; }
    public virtual DbSet<UserManagedGroup> UserManagedGroups { get; set; }
    public virtual DbSet<UserPushSubscription> UserPushSubscriptions { get; set; }
    public virtual DbSet<UserSecret> UserSecrets { get; set; }
    public virtual DbSet<Variant> Variants { get; set; }
    public virtual DbSet<WageDataExportProfile> WageDataExportProfiles { get; set; }
    public virtual DbSet<WageType> WageTypes { get; set; }
    public virtual DbSet<WarningLog> WarningLogs { get; set; }
    public virtual DbSet<WebCalendarProfile> WebCalendarProfiles { get; set; }
    public virtual DbSet<Work> Works { get; set; }
    public virtual DbSet<WorkArea> WorkAreas { get; set; }
    public virtual DbSet<WorkAreaGroupMember> WorkAreaGroupMembers { get; set; }
    public virtual DbSet<WorkCreator> WorkCreators { get; set; }
    public virtual DbSet<WorkVersion> WorkVersions { get; set; }
    public virtual DbSet<WorkVersionRole> WorkVersionRoles { get; set; }
    public virtual DbSet<WorkVersionRolesQualification> WorkVersionRolesQualifications { get; set; }
    public virtual DbSet<WorkVersionRolesRepertoire> WorkVersionRolesRepertoires { get; set; }
    public virtual DbSet<WorkVersionTimeFlow> WorkVersionTimeFlows { get; set; }
    public virtual DbSet<WorkingTimeBooking> WorkingTimeBookings { get; set; }
    public virtual DbSet<WorkingTimeBookingType> WorkingTimeBookingTypes { get; set; }
    public virtual DbSet<WorkingTimeModel> WorkingTimeModels { get; set; }
    public virtual DbSet<WorkingTimeModelDay> WorkingTimeModelDays { get; set; }
    public virtual DbSet<YearClosePeriod> YearClosePeriods { get; set; }
    public virtual DbSet<YearCloseType> YearCloseTypes { get; set; }
    public virtual DbSet<DashboardTile> DashboardTiles { get; set; }
    public virtual DbSet<DashboardTextTileContent> DashboardTextTileContents { get; set; }

    /// <summary>Running number of each activity among the rehearsals of its type in its production, within the period.</summary>
    public IQueryable<ActivityTypeNumber> GetActivityTypeRehearsalNumbers(DateOnly startDate, DateOnly endDate)
        => FromExpression(() => GetActivityTypeRehearsalNumbers(startDate, endDate));

    /// <summary>Running number of each performance of a production within the period.</summary>
    public IQueryable<ActivityTypeNumber> GetActivityPerformanceNumbers(DateOnly startDate, DateOnly endDate)
        => FromExpression(() => GetActivityPerformanceNumbers(startDate, endDate));

    /// <summary>Running number of each performance of a production in the period, counted over all earlier seasons too.</summary>
    public IQueryable<ActivityTypeNumber> GetActivityPerformanceNumbersAllSeasons(DateOnly startDate, DateOnly endDate)
        => FromExpression(() => GetActivityPerformanceNumbersAllSeasons(startDate, endDate));

    /// <summary>
    /// Every synchronous save ends up here, because DbContext's parameterless SaveChanges() calls
    /// this overload with true. The order is fixed: stamp and capture, write, then publish. If
    /// base.SaveChanges throws, nothing is published, although the stamped values remain on the
    /// tracked entities.
    /// </summary>
    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        // This has to run before the write, for two reasons. The stamps must already be in the
        // current values when the INSERT or UPDATE is built. Also, after a successful save with
        // acceptance, added and modified entries turn Unchanged and deleted ones are detached, so
        // their states could no longer be read.
        var entries = BeforeSave();
        // With acceptAllChangesOnSuccess false, the tracker keeps the Added and Modified states
        // after the write. A later save would then stamp, write and publish those same entries
        // again.
        var res = base.SaveChanges(acceptAllChangesOnSuccess);
        // TryWrite returns at once and does not wait for room, which fits a synchronous method.
        // The row count from the database is returned whatever TryWrite reports.
        JalbenoContextChannel.GetChannelWriter.TryWrite(entries);
        return res;
    }

    /// <summary>
    /// Async counterpart of SaveChanges, also reached from SaveChangesAsync(CancellationToken). It
    /// stamps, writes and publishes in the same order, and one token serves both the database write
    /// and the publishing.
    /// </summary>
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        // Stamping runs before the write, as in the synchronous path. BeforeSave does no I/O, so
        // nothing here needs awaiting.
        var entries = BeforeSave();
        // The caller's flag is passed through unchanged. With false, the entries keep their states
        // after the write, but the list is still published below.
        var res = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        // Unlike the synchronous path, this waits until the channel accepts the list, so the
        // caller's task finishes only after publishing. If the token is cancelled at this point,
        // an OperationCanceledException can surface even though the rows are already saved.
        await JalbenoContextChannel.GetChannelWriter.WriteAsync(entries, cancellationToken);
        return res;
    }

    /// <summary>
    /// Stamps LC/LM/UC/UM of added and modified rows with the signed-in user (null for background work)
    /// and returns the changes that are published on JalbenoContextChannel after the save.
    /// </summary>
    private List<KeyValuePair<EntityState, object>> BeforeSave()
    {
        // Null in three cases alike: no accessor, no current HttpContext as in background work, or
        // a principal without a numeric NameIdentifier claim. For example, a claim value of "42"
        // gives 42, while "abc" gives null.
        var userId = _httpContextAccessor?.HttpContext?.User.GetJalbenoUserId();
        // Read once and materialized, so the stamping loop and the returned list work on the same
        // entries. Unchanged and detached entries are excluded, so a save with nothing pending
        // publishes an empty list.
        var entries = ChangeTracker.Entries().Where(v => v.State is EntityState.Added or EntityState.Modified or EntityState.Deleted).ToList();
        // Only types with an Lm property are stamped, and deleted rows are skipped because they
        // are about to be removed. Such a type must also have Um, plus Lc and Uc when added.
        // entry.Property throws InvalidOperationException for a name the model lacks.
        foreach (var entry in entries.Where(v => v.State != EntityState.Deleted && v.Metadata.FindProperty("Lm") != null))
        {
            // DateTime.Now is local wall-clock time with Kind Local. The converter added later by
            // MapSqlServerTypes writes it as Unspecified without shifting it, so a stamp taken at
            // 14:30 local is stored as 14:30.
            entry.Property("Lm").CurrentValue = DateTime.Now;
            // Um is set on inserts as well as updates, so a new row starts with Um equal to Uc.
            SetUser(entry.Property("Um"), userId);
            // The state is still the pre-save one here: Added for new rows, Modified otherwise.
            if (entry.State == EntityState.Added)
            {
                // Lc gets its own DateTime.Now call, so on a new row it can be a few ticks later
                // than Lm. Modified rows skip this branch, so an update leaves Lc and Uc as they
                // were loaded.
                entry.Property("Lc").CurrentValue = DateTime.Now;
                SetUser(entry.Property("Uc"), userId);
            }
        }
        // Each pair holds the pre-save state together with the entity object itself, not a
        // snapshot of it. By the time a reader takes the list from the channel, the write has
        // happened. Database-generated keys of added rows are then already on the objects, while
        // the states still say Added, Modified or Deleted.
        return entries.Select(v => KeyValuePair.Create(v.State, v.Entity)).ToList();
    }

    /// <summary>Columns that take no NULL get 0 for work without a signed-in user.</summary>
    private static void SetUser(Microsoft.EntityFrameworkCore.ChangeTracking.PropertyEntry property, int? userId)
        => property.CurrentValue = userId ?? (property.Metadata.IsNullable ? null : 0);

    /// <summary>
    /// EF Core caches the model built here by default and shares it with later instances of this
    /// context type. The mapping must therefore not vary with one instance's permissions or
    /// accessor.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // SQL Server compared text without regard to case; user names and logins keep that through citext.
        modelBuilder.HasPostgresExtension("citext");

        // The key convention only looks for a property named Id or type name plus Id, so these
        // types need their keys named. AbsenceEvent's key is EventId rather than AbsenceEventId.
        // Without its line, EF would find no key, and model validation would fail.
        modelBuilder.Entity<AbsenceEvent>().HasKey(e => e.EventId);
        modelBuilder.Entity<AbsenceLeaveRequestApprover>().HasKey(e => e.AbsenceApproverId);
        modelBuilder.Entity<AbsenceStream>().HasKey(e => e.StreamId);
        modelBuilder.Entity<ActivitiesResourceObject>().HasKey(e => e.ActivitiesResourceObjectsId);
        modelBuilder.Entity<ActivityDepartmentDatum>().HasKey(e => e.ActivityDepartmentDataId);
        modelBuilder.Entity<ActivityHistory>().HasKey(e => e.Xhid);
        modelBuilder.Entity<ActivityScene>().HasKey(e => e.ActivityScenesId);
        modelBuilder.Entity<AuditionTypesAuditionFieldType>().HasKey(e => e.AuditionTypeAuditionFieldTypeId);
        modelBuilder.Entity<AuditionsWorkRole>().HasKey(e => e.AuditionWorkRoleId);
        modelBuilder.Entity<Calendar>().HasKey(e => e.CalenderId);
        modelBuilder.Entity<CastBonu>().HasKey(e => e.CastBonusId);
        modelBuilder.Entity<ContractTypesContractFieldType>().HasKey(e => e.ContractTypeContractFieldTypeId);
        modelBuilder.Entity<ContractTypesTemplate>().HasKey(e => e.ContractTypTemplateId);
        // Composite key, with column order DutyRosterId then ShiftOrder. One DutyRosterId can have
        // shifts with ShiftOrder 1, 2 and 3, but never two rows with ShiftOrder 2.
        modelBuilder.Entity<DutyShift>().HasKey(e => new { e.DutyRosterId, e.ShiftOrder });
        modelBuilder.Entity<OwnerGroupSetting>().HasKey(e => e.GroupSettingId);
        modelBuilder.Entity<PersonAddress>().HasKey(e => e.AddressId);
        modelBuilder.Entity<PersonAttachment>().HasKey(e => e.PersonAttachmentsId);
        modelBuilder.Entity<ProductionAttachment>().HasKey(e => e.ProductionAttachmentsId);
        modelBuilder.Entity<RoleCastLink>().HasKey(e => e.RoleCastLinksId);
        modelBuilder.Entity<RoleProposal>().HasKey(e => e.RoleProposalsId);
        modelBuilder.Entity<SchoolHoliday>().HasKey(e => e.SchoolHolidaysId);
        modelBuilder.Entity<Taxes>().HasKey(e => e.TaxId);
        modelBuilder.Entity<ToursContract>().HasKey(e => e.ToursContractsId);
        modelBuilder.Entity<TravelStepAttachment>().HasKey(e => e.TravelStepAttachmentsId);
        modelBuilder.Entity<TravelStepsTemplateStep>().HasKey(e => e.TravelStepTemplateStepId);
        modelBuilder.Entity<WorkVersionRolesQualification>().HasKey(e => e.WorkVersionRoleQualificationId);
        modelBuilder.Entity<WorkVersionRolesRepertoire>().HasKey(e => e.WorkVersionRoleRepertoireId);

        // Rows of the table functions only, no table of their own.
        modelBuilder.Entity<ActivityTypeNumber>().ToTable((string?)null);

        // One-to-one tables keyed by their owner's id.
        modelBuilder.Entity<StageDetail>().HasKey(e => e.LocationId);
        // The key is also the foreign key to the owner, so each owner has at most one such row.
        // When both are added in one graph, EF inserts the owner first and copies its id into the
        // detail. Activity 17's detail row therefore has ActivityId 17.
        modelBuilder.Entity<ActivityDetail>().HasKey(e => e.ActivityId);
        modelBuilder.Entity<ContractDetail>().HasKey(e => e.ContractId);
        modelBuilder.Entity<PersonDetail>().HasKey(e => e.PersonId);
        modelBuilder.Entity<PersonEmployee>().HasKey(e => e.PersonId);
        modelBuilder.Entity<PersonFeeNote>().HasKey(e => e.PersonId);
        modelBuilder.Entity<ProductionDetail>().HasKey(e => e.ProductionId);
        modelBuilder.Entity<UserFeatureDefault>().HasKey(e => e.UserId);
        // In a one-to-one relation EF cannot tell the dependent side from the navigations alone.
        // The generic HasForeignKey names ActivityDetail as the side that holds the key; naming
        // the other type would put the key column on the owner's table.
        modelBuilder.Entity<ActivityDetail>().HasOne(e => e.Activity).WithOne(p => p.ActivityDetail).HasForeignKey<ActivityDetail>(e => e.ActivityId);
        modelBuilder.Entity<ContractDetail>().HasOne(e => e.Contract).WithOne(p => p.ContractDetail).HasForeignKey<ContractDetail>(e => e.ContractId);
        modelBuilder.Entity<PersonDetail>().HasOne(e => e.Person).WithOne(p => p.PersonDetailPerson).HasForeignKey<PersonDetail>(e => e.PersonId);
        // Besides its owner, PersonDetail has two many-to-one references, HealthInsurance and
        // TaxOffice. Each is paired with its own inverse collection, so the two foreign keys are
        // never swapped.
        modelBuilder.Entity<PersonDetail>().HasOne(e => e.HealthInsurance).WithMany(p => p.PersonDetailHealthInsurances).HasForeignKey(e => e.HealthInsuranceId);
        modelBuilder.Entity<PersonDetail>().HasOne(e => e.TaxOffice).WithMany(p => p.PersonDetailTaxOffices).HasForeignKey(e => e.TaxOfficeId);
        modelBuilder.Entity<PersonEmployee>().HasOne(e => e.Person).WithOne(p => p.PersonEmployee).HasForeignKey<PersonEmployee>(e => e.PersonId);
        modelBuilder.Entity<PersonFeeNote>().HasOne(e => e.Person).WithOne(p => p.PersonFeeNote).HasForeignKey<PersonFeeNote>(e => e.PersonId);
        modelBuilder.Entity<ProductionDetail>().HasOne(e => e.Production).WithOne(p => p.ProductionDetail).HasForeignKey<ProductionDetail>(e => e.ProductionId);
        modelBuilder.Entity<UserFeatureDefault>().HasOne(e => e.User).WithOne(p => p.UserFeatureDefault).HasForeignKey<UserFeatureDefault>(e => e.UserId);
        // Both relations are one-to-one with the key on CastCredit, so EF creates a unique index
        // on ReplacementCastId and another on ServiceCastId. A cast can be the replacement in at
        // most one credit and the service cast in at most one credit.
        modelBuilder.Entity<CastCredit>().HasOne(e => e.ReplacementCast).WithOne(p => p.CastCreditReplacementCast).HasForeignKey<CastCredit>(e => e.ReplacementCastId);
        modelBuilder.Entity<CastCredit>().HasOne(e => e.ServiceCast).WithOne(p => p.CastCreditServiceCast).HasForeignKey<CastCredit>(e => e.ServiceCastId);

        // Tables with more than one relation to the same table.
        modelBuilder.Entity<Activity>().HasOne(e => e.LinkedActivity).WithMany(p => p.InverseLinkedActivity).HasForeignKey(e => e.LinkedActivityId);
        // When a type has two keys into one table, the conventions cannot match navigations to
        // keys, and the model fails to build as ambiguous. Each line therefore names both ends and
        // the key. BankAccount, for example, refers to one person as BankPerson and to another as
        // Person.
        modelBuilder.Entity<BankAccount>().HasOne(e => e.BankPerson).WithMany(p => p.BankAccountBankPeople).HasForeignKey(e => e.BankPersonId);
        modelBuilder.Entity<BankAccount>().HasOne(e => e.Person).WithMany(p => p.BankAccountPeople).HasForeignKey(e => e.PersonId);
        modelBuilder.Entity<BasicCastHistory>().HasOne(e => e.PersonNew).WithMany(p => p.BasicCastHistoryPersonNews).HasForeignKey(e => e.PersonNewId);
        modelBuilder.Entity<BasicCastHistory>().HasOne(e => e.PersonOld).WithMany(p => p.BasicCastHistoryPersonOlds).HasForeignKey(e => e.PersonOldId);
        // ParentBudgetItemId points back into the same table, so budget items form a tree that
        // InverseParentBudgetItem walks downward. LinkedActivity, ReplyToChatPost, ParentPersZdtyp
        // and MainSubscriptionType have the same shape.
        modelBuilder.Entity<BudgetItem>().HasOne(e => e.ParentBudgetItem).WithMany(p => p.InverseParentBudgetItem).HasForeignKey(e => e.ParentBudgetItemId);
        modelBuilder.Entity<CashCommand>().HasOne(e => e.Agency).WithMany(p => p.CashCommandAgencies).HasForeignKey(e => e.AgencyId);
        modelBuilder.Entity<CashCommand>().HasOne(e => e.Person).WithMany(p => p.CashCommandPeople).HasForeignKey(e => e.PersonId);
        modelBuilder.Entity<ChatPost>().HasOne(e => e.ReplyToChatPost).WithMany(p => p.InverseReplyToChatPost).HasForeignKey(e => e.ReplyToChatPostId);
        modelBuilder.Entity<ContractType>().HasOne(e => e.EntitlementRuleModel).WithMany(p => p.ContractTypeEntitlementRuleModels).HasForeignKey(e => e.EntitlementRuleModelId);
        modelBuilder.Entity<ContractType>().HasOne(e => e.JubileeModell).WithMany(p => p.ContractTypeJubileeModells).HasForeignKey(e => e.JubileeModellId);
        modelBuilder.Entity<CountDown>().HasOne(e => e.ActivityType).WithMany(p => p.CountDownActivityTypes).HasForeignKey(e => e.ActivityTypeId);
        modelBuilder.Entity<CountDown>().HasOne(e => e.ForActivityType).WithMany(p => p.CountDownForActivityTypes).HasForeignKey(e => e.ForActivityTypeId);
        modelBuilder.Entity<CountDown>().HasOne(e => e.Location).WithMany(p => p.CountDownLocations).HasForeignKey(e => e.LocationId);
        modelBuilder.Entity<CountDown>().HasOne(e => e.RulePerformanceStage).WithMany(p => p.CountDownRulePerformanceStages).HasForeignKey(e => e.RulePerformanceStageId);
        // Each DutyRoster row has three separate shift-type slots, numbered 1 to 3. Each slot has
        // its own inverse collection, so from a shift type one can list the rosters where it
        // fills, say, slot 2.
        modelBuilder.Entity<DutyRoster>().HasOne(e => e.ShiftTypeId1Navigation).WithMany(p => p.DutyRosterShiftTypeId1Navigations).HasForeignKey(e => e.ShiftTypeId1);
        modelBuilder.Entity<DutyRoster>().HasOne(e => e.ShiftTypeId2Navigation).WithMany(p => p.DutyRosterShiftTypeId2Navigations).HasForeignKey(e => e.ShiftTypeId2);
        modelBuilder.Entity<DutyRoster>().HasOne(e => e.ShiftTypeId3Navigation).WithMany(p => p.DutyRosterShiftTypeId3Navigations).HasForeignKey(e => e.ShiftTypeId3);
        // A workflow step links two rows of the same status table through separate keys. Nothing
        // in this mapping stops FromStatus and ToStatus from naming the same status.
        modelBuilder.Entity<DutyRosterReleaseWorkflow>().HasOne(e => e.FromStatus).WithMany(p => p.DutyRosterReleaseWorkflowFromStatuses).HasForeignKey(e => e.FromStatusId);
        modelBuilder.Entity<DutyRosterReleaseWorkflow>().HasOne(e => e.ToStatus).WithMany(p => p.DutyRosterReleaseWorkflowToStatuses).HasForeignKey(e => e.ToStatusId);
        modelBuilder.Entity<PersonAdditionalDataType>().HasOne(e => e.ParentPersZdtyp).WithMany(p => p.InverseParentPersZdtyp).HasForeignKey(e => e.ParentPersZdtypId);
        modelBuilder.Entity<PersonRelation>().HasOne(e => e.ChildPerson).WithMany(p => p.PersonRelationChildPeople).HasForeignKey(e => e.ChildPersonId);
        modelBuilder.Entity<PersonRelation>().HasOne(e => e.Person).WithMany(p => p.PersonRelationPeople).HasForeignKey(e => e.PersonId);
        modelBuilder.Entity<ProductionTaskDependencyTemplate>().HasOne(e => e.FollowerProductionTaskTemplate).WithMany(p => p.ProductionTaskDependencyTemplateFollowerProductionTaskTemplates).HasForeignKey(e => e.FollowerProductionTaskTemplateId);
        modelBuilder.Entity<ProductionTaskDependencyTemplate>().HasOne(e => e.PredecessorProductionTaskTemplate).WithMany(p => p.ProductionTaskDependencyTemplatePredecessorProductionTaskTemplates).HasForeignKey(e => e.PredecessorProductionTaskTemplateId);
        modelBuilder.Entity<ProductionTimeFlow>().HasOne(e => e.ChildProduction).WithMany(p => p.ProductionTimeFlowChildProductions).HasForeignKey(e => e.ChildProductionId);
        modelBuilder.Entity<ProductionTimeFlow>().HasOne(e => e.Production).WithMany(p => p.ProductionTimeFlowProductions).HasForeignKey(e => e.ProductionId);
        modelBuilder.Entity<ProjectTaskDependency>().HasOne(e => e.PredecessorActivity).WithMany(p => p.ProjectTaskDependencyPredecessorActivities).HasForeignKey(e => e.PredecessorActivityId);
        modelBuilder.Entity<ProjectTaskDependency>().HasOne(e => e.SuccessorActivity).WithMany(p => p.ProjectTaskDependencySuccessorActivities).HasForeignKey(e => e.SuccessorActivityId);
        modelBuilder.Entity<RapportColumn>().HasOne(e => e.InOtherTimeAccount).WithMany(p => p.RapportColumnInOtherTimeAccounts).HasForeignKey(e => e.InOtherTimeAccountId);
        modelBuilder.Entity<RapportColumn>().HasOne(e => e.TimeAccount).WithMany(p => p.RapportColumnTimeAccounts).HasForeignKey(e => e.TimeAccountId);
        modelBuilder.Entity<RapportColumn>().HasOne(e => e.WageType).WithMany(p => p.RapportColumnWageTypes).HasForeignKey(e => e.WageTypeId);
        modelBuilder.Entity<RapportColumn>().HasOne(e => e.XxPaymentWageType).WithMany(p => p.RapportColumnXxPaymentWageTypes).HasForeignKey(e => e.XxPaymentWageTypeId);
        // WithMany() without an argument means the person side has no collection for these links,
        // so they can only be navigated from RoleCastLink. They still need two lines because both
        // keys point at the same table.
        modelBuilder.Entity<RoleCastLink>().HasOne(e => e.LinkedPerson).WithMany().HasForeignKey(e => e.LinkedPersonId);
        modelBuilder.Entity<RoleCastLink>().HasOne(e => e.Person).WithMany().HasForeignKey(e => e.PersonId);
        modelBuilder.Entity<RoleJobStep>().HasOne(e => e.JobExecutedByRole).WithMany(p => p.RoleJobStepJobExecutedByRoles).HasForeignKey(e => e.JobExecutedByRoleId);
        modelBuilder.Entity<RoleJobStep>().HasOne(e => e.Role).WithMany(p => p.RoleJobStepRoles).HasForeignKey(e => e.RoleId);
        modelBuilder.Entity<RolePositionInfo>().HasOne(e => e.Role).WithMany(p => p.RolePositionInfoRoles).HasForeignKey(e => e.RoleId);
        // The hair stylist has the same one-sided form, while the makeup artist on the next line
        // does have an inverse collection on the role.
        modelBuilder.Entity<RolePositionInfo>().HasOne(e => e.RoleHairStylist).WithMany().HasForeignKey(e => e.RoleHairStylistId);
        modelBuilder.Entity<RolePositionInfo>().HasOne(e => e.RoleMakeupArtist).WithMany(p => p.RolePositionInfoRoleMakeupArtists).HasForeignKey(e => e.RoleMakeupArtistId);
        modelBuilder.Entity<RoleType>().HasOne(e => e.CollectivePerson).WithMany(p => p.RoleTypeCollectivePeople).HasForeignKey(e => e.CollectivePersonId);
        modelBuilder.Entity<RoleType>().HasOne(e => e.TemplateCastPerson).WithMany(p => p.RoleTypeTemplateCastPeople).HasForeignKey(e => e.TemplateCastPersonId);
        modelBuilder.Entity<SubscriptionType>().HasOne(e => e.MainSubscriptionType).WithMany(p => p.InverseMainSubscriptionType).HasForeignKey(e => e.MainSubscriptionTypeId);
        modelBuilder.Entity<TimeAccountMonthValue>().HasOne(e => e.FromDifferentTimeAccount).WithMany(p => p.TimeAccountMonthValueFromDifferentTimeAccounts).HasForeignKey(e => e.FromDifferentTimeAccountId);
        modelBuilder.Entity<TimeAccountMonthValue>().HasOne(e => e.TimeAccount).WithMany(p => p.TimeAccountMonthValueTimeAccounts).HasForeignKey(e => e.TimeAccountId);
        modelBuilder.Entity<ToursInventoryItem>().HasOne(e => e.CaseResourceObject).WithMany(p => p.ToursInventoryItemCaseResourceObjects).HasForeignKey(e => e.CaseResourceObjectId);
        modelBuilder.Entity<ToursInventoryItem>().HasOne(e => e.ResourceObject).WithMany(p => p.ToursInventoryItemResourceObjects).HasForeignKey(e => e.ResourceObjectId);
        modelBuilder.Entity<UserGroupMember>().HasOne(e => e.UserGroup).WithMany(p => p.UserGroupMemberUserGroups).HasForeignKey(e => e.UserGroupId);
        modelBuilder.Entity<UserGroupMember>().HasOne(e => e.User).WithMany(p => p.UserGroupMemberUsers).HasForeignKey(e => e.UserId);
        modelBuilder.Entity<UserManagedGroup>().HasOne(e => e.UserGroup).WithMany(p => p.UserManagedGroupUserGroups).HasForeignKey(e => e.UserGroupId);
        modelBuilder.Entity<UserManagedGroup>().HasOne(e => e.User).WithMany(p => p.UserManagedGroupUsers).HasForeignKey(e => e.UserId);
        modelBuilder.Entity<WorkVersionRolesRepertoire>().HasOne(e => e.Person).WithMany(p => p.WorkVersionRolesRepertoirePeople).HasForeignKey(e => e.PersonId);
        modelBuilder.Entity<WorkVersionRolesRepertoire>().HasOne(e => e.Theater).WithMany(p => p.WorkVersionRolesRepertoireTheaters).HasForeignKey(e => e.TheaterId);

        // The absence workflow's tables, as its migration (003 Db/AbsentApprovalMigrations/InitAbsence) and 001's AbsentApprovalWorkflowDb name them.
        modelBuilder.Entity<AbsenceConfig>().ToTable("Absence_Config");
        // Without these ToTable calls the tables would take their set names, for example Outboxes
        // instead of Outbox, and AbsenceStreams instead of Absence_Streams.
        modelBuilder.Entity<Outbox>().ToTable("Outbox");
        // Neither EF nor the database generates StreamId. The caller must set it before adding a
        // stream, and whatever value the property holds is inserted as the id.
        modelBuilder.Entity<AbsenceStream>(e => { e.ToTable("Absence_Streams"); e.Property(x => x.StreamId).ValueGeneratedNever(); });
        modelBuilder.Entity<AbsenceEvent>(e =>
        {
            e.ToTable("Absence_Events");
            // Unique over (Version, StreamId): a stream holds each version only once. If two
            // events for one stream are both saved with Version 3, the second save fails with a
            // DbUpdateException.
            e.HasIndex(x => new { x.Version, x.StreamId }).IsUnique();
            // Deleting a stream deletes its events in the database, and EF also removes tracked
            // ones. The constraint gets the fixed name stream_events instead of a generated one.
            e.HasOne(x => x.Stream).WithMany(p => p.AbsenceEvents).HasForeignKey(x => x.StreamId).OnDelete(DeleteBehavior.Cascade).HasConstraintName("stream_events");
        });
        modelBuilder.Entity<AbsenceLeaveRequestApprover>(e =>
        {
            e.ToTable("Absence_LeaveRequestApprover");
            // Allows only one approver row per combination of person status, user and stage node.
            // The same user can still approve the same status at a different stage node.
            e.HasIndex(x => new { x.PersonStatusId, x.UserId, x.StageNodeId }).IsUnique();
            // Restrict: while a user is still an approver, deleting that user fails. EF does not
            // remove the approver rows, and the database refuses the delete.
            e.HasOne(x => x.User).WithMany(p => p.AbsenceLeaveRequestApprovers).HasForeignKey(x => x.UserId).OnDelete(DeleteBehavior.Restrict);
        });
        modelBuilder.Entity<PersonStatus>(e =>
        {
            e.ToTable("PersonStatus");
            // Precision 0 keeps whole seconds, so the database rounds away fractions of a second
            // on both times.
            e.Property(x => x.StartTime).HasPrecision(0);
            e.Property(x => x.EndTime).HasPrecision(0);
            // Three indexes on the date range. The end-first and start-first ones serve filters
            // that begin with either bound, and the one led by PersonId serves range lookups for a
            // single person.
            e.HasIndex(x => new { x.EndDate, x.StartDate });
            e.HasIndex(x => new { x.PersonId, x.EndDate, x.StartDate });
            e.HasIndex(x => new { x.StartDate, x.EndDate });
        });

        // citext compares text without regard to case, so a lookup for "ABC" matches a stored
        // "abc" in these three user-name columns. This needs the extension declared at the top of
        // this method.
        modelBuilder.Entity<User>().Property(e => e.UserName).HasColumnType("citext");
        modelBuilder.Entity<UserSecret>().Property(e => e.UserName).HasColumnType("citext");
        modelBuilder.Entity<LoginLog>().Property(e => e.UserName).HasColumnType("citext");
        // The member is named apart from its class; the column keeps the name the legacy loaders read.
        modelBuilder.Entity<RoleTypeCategory>().Property(e => e.RoleTypeCategory1).HasColumnName("RoleTypeCategory");

        // Columns that only the legacy loaders (Jalbeno.DataClasses Plan/ and WebCalendar/) read and write.
        modelBuilder.Entity<PlanLayout>(e =>
        {
            // Each of these is declared by name and type only. Where the class has no such member,
            // EF keeps it as a shadow property: the column stays in the model and its migrations,
            // and code reaches it through Entry(entity).Property(name) or EF.Property in queries.
            // Because they are declared before MapSqlServerTypes runs, that pass also covers them.
            e.Property<string>("Name");
            e.Property<int>("PlanArtId");
            e.Property<string>("PlanSettings");
            foreach (var field in new[] { "Field1", "Field2", "Field3", "Field4", "Field5" })
                e.Property<string>(field);
        });
        modelBuilder.Entity<PlanPermissionSetting>(e =>
        {
            // StartDate, EndDate and ShowHistorySince are DateTime?, so the later pass gives them
            // timestamp without time zone and the Unspecified converter, exactly as it does for
            // mapped members.
            e.Property<int>("PlanLayoutId");
            e.Property<int>("PublishInWeb");
            e.Property<DateTime?>("StartDate");
            e.Property<DateTime?>("EndDate");
            e.Property<DateTime?>("ShowHistorySince");
        });
        modelBuilder.Entity<WebCalendarProfile>(e =>
        {
            // Nothing here marks PublicProfileId as generated, so whatever creates a profile has
            // to supply its value.
            e.Property<Guid>("PublicProfileId");
            e.Property<string>("WebCalendarDataProvider");
            e.Property<string>("WebCalendarDataProviderSettings");
        });
        // Jalbeno.DataClasses Perso/ts_DataTimeAccountMonthValue: the value, its kind and its month (yyyymm).
        modelBuilder.Entity<TimeAccountMonthValue>(e =>
        {
            // ToDifferentTimeAccountId is a plain nullable int column with no relation or foreign
            // key declared. FromDifferentTimeAccountId, by contrast, is mapped above as a
            // navigation to a time account.
            e.Property<int?>("ToDifferentTimeAccountId");
            e.Property<int>("ZmType");
            e.Property<double>("DataValue");
            e.Property<bool>("IsManualEntry");
            e.Property<bool>("IsLocked");
            e.Property<string>("Note");
            e.Property<int>("Sort");
            e.Property<int?>("YearMonth");
        });

        // Jalbeno.DataClasses Plan/ts_DataPlanExport: the target folder, the zip and upload settings (XML) and the
        // export's own settings (XML, 012's ExportSettingsHelper).
        modelBuilder.Entity<PlanExport>(e =>
        {
            // All four are declared as strings in one loop. None is a key or a foreign key, so
            // MapSqlServerTypes makes them nullable, and an export without, say, zip settings
            // stores NULL.
            foreach (var field in new[] { "ExportPfad", "ZipSettings", "FileTransferSettings", "ExtendedFilterSettings" })
                e.Property<string>(field);
            // Only the column is declared here, with no relation to a mailing list and no foreign
            // key.
            e.Property<int?>("MailingListId");
        });

        // This must come after every entity declaration, because it walks the root entity types
        // (those with no base type) as the model stands at this point. BeforeSave keeps using the
        // member names Lc, Lm, Uc and Um, so only the column names change.
        modelBuilder.MapAuditColumns();
        // Other parts of the partial class can add mapping here. They see the keys, relations and
        // names declared above and can still override them, since only the two model-wide passes
        // around this call run after it.
        OnModelCreatingPartial(modelBuilder);
        // After the partial part, which still names SQL Server column types.
        modelBuilder.MapSqlServerTypes();
    }

    /// <summary>
    /// Declared without a body. If another part of the class implements it, that body runs at the
    /// call in OnModelCreating, between MapAuditColumns and MapSqlServerTypes.
    /// </summary>
    partial void OnModelCreatingPartial(ModelBuilder modelBuilder);
}
