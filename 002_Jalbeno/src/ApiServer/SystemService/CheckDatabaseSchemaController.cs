/*
 * Serves a diagnostic page that reports the database schema version next to a version held in
 * code, then tries to read up to 50 rows from each of a long, fixed list of entity sets and
 * reports success or the error message for each. The single action prints the two versions first,
 * then calls the generic probe once per entity set, in a fixed order and one after another. All of
 * them share the injected context and write HTML fragments straight into the response body through
 * one helper, which flushes after every fragment. An optional "table" query value limits the
 * probes to one entity name.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using Jalbeno.Data;

namespace Jalbeno.ApiServer.SystemService;

/// <summary>
/// The class-level route combined with the action's "db" template gives the endpoint GET
/// api/diagnostics/db; the action writes the page itself instead of returning data for MVC to
/// serialize.
/// </summary>
[ApiController, Route("api/diagnostics")]
public class CheckDatabaseSchemaController : ControllerBase
{
    /// <summary>
    /// The context injected for this request; it is used for the version lookup and for every
    /// entity set probed below, so all queries run on one context, one after another.
    /// </summary>
    private JalbenoContext ctx;
    private ILogger<CheckDatabaseSchemaController> logger;
    /// <summary>
    /// Both dependencies come from the DI container, so the context's lifetime is whatever the
    /// container registers for it.
    /// </summary>
    public CheckDatabaseSchemaController(
        JalbenoContext ctx,
        ILogger<CheckDatabaseSchemaController> logger)
    {
        this.ctx = ctx;
        this.logger = logger;
    }
    /// <summary>
    /// Probes one entity set and writes one block of the form "&lt;div&gt;Name: &lt;span
    /// style="color:green"&gt;success&lt;/span&gt;&lt;/div&gt;", or a red span with the exception
    /// message instead. The name is written before the query, so a failing set still shows which
    /// entity failed. Exceptions are caught here so that one broken table does not stop the probes
    /// that follow.
    /// </summary>
    private async Task Do<T>(DbSet<T> x) where T : class
    {
        try
        {
            // The entity type's name as EF Core's model reports it; the "table" filter below has
            // to match this exact string, not a database table name.
            var xName = x.EntityType.Name;
            // With no "table" query value every set is probed. With ?table=X, only the set whose
            // entity name equals X passes, and every other call returns before writing its name or
            // running a query.
            if (Request.Query.TryGetValue("table", out var name) && xName != name)
            {
                return;
            }
            // Logged before the query, so a hang or crash during the read can be traced to the
            // entity in the server log.
            logger.LogInformation($"Query 50 elements from {xName}");
            // Opening tag and name are flushed before the query runs, so a client reading the
            // stream sees which entity is being checked while it waits.
            await WriteValueToStream(Response.Body, $"<div>");
            await WriteValueToStream(Response.Body, $"{xName}");
            // Take(50) bounds the cost per table, and ToListAsync forces the query to run and
            // every mapped column to be materialised. A column or table that the model expects but
            // the database lacks, or a value that cannot be converted, raises an exception here.
            // Only whether this line succeeds affects the output.
            var db = await x.Take(50).ToListAsync();
            logger.LogInformation($"Queried 50 elements from {xName} successfully");
            // Appended directly after the name, giving "Name: success" on the page.
            await WriteValueToStream(Response.Body, $": <span style=\"color:green\">success</span>");
        }
        catch (Exception ex)
        {
            // The message starts with a newline so it stands apart from the exception text in the
            // log.
            logger.LogError(ex, $"\nFailed to query 50 elements from {x.GetType().Name}");
            // The exception message is written into the HTML as it is, in place of the success
            // span.
            await WriteValueToStream(Response.Body, $": <span style=\"color:red\">error {ex.Message}</span>");
        }
        finally
        {
            // Runs on success and on failure alike, so each probed entity's block is closed
            // whichever way the query ended.
            await WriteValueToStream(Response.Body, $"</div>");
        }
    }
    /// <summary>
    /// Encodes each fragment and writes it straight to the response body. The first write starts
    /// the response, so the status code and headers are fixed from then on.
    /// </summary>
    private static async Task WriteValueToStream(Stream stream, string value)
    {
        // Encoding.GetBytes emits no byte-order mark, so fragments can be written one after
        // another without stray marks inside the page.
        var bytes = System.Text.Encoding.UTF8.GetBytes(value);
        await stream.WriteAsync(bytes, 0, bytes.Length);
        // Flushing after every fragment pushes output to the client as it is produced, table by
        // table, instead of holding it until the action ends.
        await stream.FlushAsync();
    }

    /// <summary>
    /// Writes two labelled blocks: the version stored in the database, read through the query
    /// helper, and the version from the static instance in code. A maintainer compares the two by
    /// eye. For example, "3.2.1" against "3.2.1" means they agree, and "3.1.0" against "3.2.1"
    /// means the database is behind.
    /// </summary>
    private async Task PrintDbSchemaVersions()
    {
        // Read without any database access, so this value is always printed even when the database
        // cannot be reached.
        var generatedDbVersion = GeneratedDbContextSchemaVersion.Instance;
        // Stays null when the lookup throws, and the page still renders in that case.
        Data.Models.Nvdata? currentDbVersion = null;
        try
        {
            // The lookup is wrapped in try/catch so that a database that cannot be read, or whose
            // version row cannot be read, does not stop the rest of the page; the table probes
            // still run afterwards.
            currentDbVersion = await JalbenoContextQueries.GetCurrentDatabaseVersion(ctx);
        }
        catch (Exception ex)
        {
            var msg = ex.Message + Environment.NewLine + ex.StackTrace;
        }
        await WriteValueToStream(Response.Body, $"<div><b>Current Schema version</b>");
        // Each part uses ?. on the possibly null row. If the lookup failed, every part
        // interpolates as empty and the line shows just "..", while a stored version 3.2.1 shows
        // "3.2.1".
        await WriteValueToStream(Response.Body, $"<div>{currentDbVersion?.Major}.{currentDbVersion?.Minor}.{currentDbVersion?.Build}</div>");
        await WriteValueToStream(Response.Body, $"<div><b>Generated Schema version</b>");
        // This instance is dereferenced without a null check, unlike the database row above.
        await WriteValueToStream(Response.Body, $"<div>{generatedDbVersion.Major}.{generatedDbVersion.Minor}.{generatedDbVersion.Build}</div>");
    }

    /// <summary>
    /// GET api/diagnostics/db, optionally with ?table=EntityName. The version section is written
    /// first, then a "Tables" section with one block per probed entity, all streamed into the body
    /// before the action returns.
    /// </summary>
    [HttpGet("db")]
    public async Task<ActionResult> CheckDbSchema()
    {
        // Written first so the version comparison heads the page and appears even if the table
        // probes take a long time.
        await PrintDbSchemaVersions();

        // Opens the tables section; the matching closing tag is written after the last probe
        // below.
        await WriteValueToStream(Response.Body, $"<br/><div><b>Tables</b>");
        // Each probe is awaited before the next starts. A DbContext does not support running
        // several operations at once, so these calls must stay sequential rather than being
        // combined with Task.WhenAll. An entity is checked only if it has a line in this list, so
        // a model that needs checking has to be added here.
        await Do(ctx.Set<Data.Models.AbsenceConfig>());
        await Do(ctx.Set<Data.Models.AbsenceEvent>());
        await Do(ctx.Set<Data.Models.Outbox>());
        await Do(ctx.Set<Data.Models.AbsenceLeaveRequestApprover>());
        await Do(ctx.Set<Data.Models.AbsenceLeaveRequestApprover>());
        await Do(ctx.Set<Data.Models.AbsenceStream>());
        await Do(ctx.Set<Data.Models.Log>());
        await Do(ctx.Set<Data.Models.Activity>());
        await Do(ctx.Set<Data.Models.ActivityAttachment>());
        await Do(ctx.Set<Data.Models.ActivityCost>());
        await Do(ctx.Set<Data.Models.ActivityDepartmentDatum>());
        await Do(ctx.Set<Data.Models.ActivityDetail>());
        await Do(ctx.Set<Data.Models.ActivityHistory>());
        await Do(ctx.Set<Data.Models.ActivityProductionFieldData>());
        await Do(ctx.Set<Data.Models.ActivityScene>());
        await Do(ctx.Set<Data.Models.ActivityStatus>());
        await Do(ctx.Set<Data.Models.ActivitySubscription>());
        await Do(ctx.Set<Data.Models.ActivityType>());
        await Do(ctx.Set<Data.Models.ActivityTypeGroup>());
        await Do(ctx.Set<Data.Models.ActivityTypeResourceType>());
        await Do(ctx.Set<Data.Models.AllocationGroup>());
        await Do(ctx.Set<Data.Models.Attachment>());
        await Do(ctx.Set<Data.Models.Audition>());
        await Do(ctx.Set<Data.Models.AuditionFieldData>());
        await Do(ctx.Set<Data.Models.AuditionFieldType>());
        await Do(ctx.Set<Data.Models.AuditionType>());
        await Do(ctx.Set<Data.Models.AuditionTypesAuditionFieldType>());
        await Do(ctx.Set<Data.Models.AuditionsWorkRole>());
        await Do(ctx.Set<Data.Models.BankAccount>());
        await Do(ctx.Set<Data.Models.BasicCast>());
        await Do(ctx.Set<Data.Models.BasicCastHistory>());
        await Do(ctx.Set<Data.Models.BlockedBudgetItem>());
        await Do(ctx.Set<Data.Models.BodyMeasure>());
        await Do(ctx.Set<Data.Models.BodyMeasureCategory>());
        await Do(ctx.Set<Data.Models.BodyMeasurement>());
        await Do(ctx.Set<Data.Models.BodyMeasurementData>());
        await Do(ctx.Set<Data.Models.Bonus>());
        await Do(ctx.Set<Data.Models.BonusDefaultAmount>());
        await Do(ctx.Set<Data.Models.BonusDutyRosterData>());
        await Do(ctx.Set<Data.Models.BonusInDepartment>());
        await Do(ctx.Set<Data.Models.Budget>());
        await Do(ctx.Set<Data.Models.BudgetItem>());
        await Do(ctx.Set<Data.Models.BudgetPeriod>());
        await Do(ctx.Set<Data.Models.Calendar>());
        await Do(ctx.Set<Data.Models.CashCommand>());
        await Do(ctx.Set<Data.Models.CashCommandPos>());
        await Do(ctx.Set<Data.Models.CashCommandPosCast>());
        await Do(ctx.Set<Data.Models.CashCommandPosContractDate>());
        await Do(ctx.Set<Data.Models.Cast>());
        await Do(ctx.Set<Data.Models.CastBonu>());
        await Do(ctx.Set<Data.Models.CastConflictsExclude>());
        await Do(ctx.Set<Data.Models.CastCredit>());
        await Do(ctx.Set<Data.Models.CastCreditType>());
        await Do(ctx.Set<Data.Models.CastHistory>());
        await Do(ctx.Set<Data.Models.CastRule>());
        await Do(ctx.Set<Data.Models.CastStatus>());
        await Do(ctx.Set<Data.Models.CheckListItem>());
        await Do(ctx.Set<Data.Models.CheckListItemTemplate>());
        await Do(ctx.Set<Data.Models.CheckListTemplate>());
        await Do(ctx.Set<Data.Models.Cleaning>());
        await Do(ctx.Set<Data.Models.CleaningCost>());
        await Do(ctx.Set<Data.Models.CleaningType>());
        await Do(ctx.Set<Data.Models.CommunicationType>());
        await Do(ctx.Set<Data.Models.Computer>());
        await Do(ctx.Set<Data.Models.Contract>());
        await Do(ctx.Set<Data.Models.ContractApprovalStatus>());
        await Do(ctx.Set<Data.Models.ContractBonu>());
        await Do(ctx.Set<Data.Models.ContractConfirmation>());
        await Do(ctx.Set<Data.Models.ContractDate>());
        await Do(ctx.Set<Data.Models.ContractDateConfirmation>());
        await Do(ctx.Set<Data.Models.ContractDateMaturity>());
        await Do(ctx.Set<Data.Models.ContractDateStatus>());
        await Do(ctx.Set<Data.Models.ContractDepartment>());
        await Do(ctx.Set<Data.Models.ContractDetail>());
        await Do(ctx.Set<Data.Models.ContractDocumentAttachment>());
        await Do(ctx.Set<Data.Models.ContractEngagement>());
        await Do(ctx.Set<Data.Models.ContractField>());
        await Do(ctx.Set<Data.Models.ContractFieldType>());
        await Do(ctx.Set<Data.Models.ContractMeasureGroup>());
        await Do(ctx.Set<Data.Models.ContractPartTimePeriod>());
        await Do(ctx.Set<Data.Models.ContractQualificationPerson>());
        await Do(ctx.Set<Data.Models.ContractSalaryRule>());
        await Do(ctx.Set<Data.Models.ContractSeasonInformation>());
        await Do(ctx.Set<Data.Models.ContractTracking>());
        await Do(ctx.Set<Data.Models.ContractTrackingFlowsheet>());
        await Do(ctx.Set<Data.Models.ContractTrackingWorkflow>());
        await Do(ctx.Set<Data.Models.ContractType>());
        await Do(ctx.Set<Data.Models.ContractTypePeriod>());
        await Do(ctx.Set<Data.Models.ContractTypesContractFieldType>());
        await Do(ctx.Set<Data.Models.ContractTypesTemplate>());
        await Do(ctx.Set<Data.Models.ContractWorkingTimeModel>());
        await Do(ctx.Set<Data.Models.CostCenter>());
        await Do(ctx.Set<Data.Models.CostCenterOwnerGroup>());
        await Do(ctx.Set<Data.Models.CostPlan>());
        await Do(ctx.Set<Data.Models.CostPlanPosition>());
        await Do(ctx.Set<Data.Models.CostType>());
        await Do(ctx.Set<Data.Models.CostUnit>());
        await Do(ctx.Set<Data.Models.CostUnitProduction>());
        await Do(ctx.Set<Data.Models.CostUnitWorkingTime>());
        await Do(ctx.Set<Data.Models.CountDown>());
        await Do(ctx.Set<Data.Models.CountDownRole>());
        await Do(ctx.Set<Data.Models.CountDownType>());
        await Do(ctx.Set<Data.Models.Country>());
        await Do(ctx.Set<Data.Models.Currency>());
        await Do(ctx.Set<Data.Models.DailyScheduleSection>());
        await Do(ctx.Set<Data.Models.DayNote>());
        await Do(ctx.Set<Data.Models.DayNoteCategory>());
        await Do(ctx.Set<Data.Models.Department>());
        await Do(ctx.Set<Data.Models.DepartmentCollective>());
        await Do(ctx.Set<Data.Models.DepartmentGroup>());
        await Do(ctx.Set<Data.Models.DepartmentMailingList>());
        await Do(ctx.Set<Data.Models.DepartmentRequiredMeasureType>());
        await Do(ctx.Set<Data.Models.DispoLayout>());
        await Do(ctx.Set<Data.Models.DispoLayoutColumn>());
        await Do(ctx.Set<Data.Models.DutyCashCommandPo>());
        await Do(ctx.Set<Data.Models.DutyRoster>());
        await Do(ctx.Set<Data.Models.DutyRosterPeriod>());
        await Do(ctx.Set<Data.Models.DutyRosterPeriodStatus>());
        await Do(ctx.Set<Data.Models.DutyRosterPrintLayout>());
        await Do(ctx.Set<Data.Models.DutyRosterReleaseModel>());
        await Do(ctx.Set<Data.Models.DutyRosterReleaseWorkflow>());
        await Do(ctx.Set<Data.Models.DutyRosterType>());
        await Do(ctx.Set<Data.Models.EntitlementRule>());
        await Do(ctx.Set<Data.Models.EntitlementRuleModel>());
        await Do(ctx.Set<Data.Models.ExportProfile>());
        await Do(ctx.Set<Data.Models.FormulaConfiguration>());
        await Do(ctx.Set<Data.Models.Genre>());
        await Do(ctx.Set<Data.Models.HistoryConfirmation>());
        await Do(ctx.Set<Data.Models.Holiday>());
        await Do(ctx.Set<Data.Models.HolidayCompensationRule>());
        await Do(ctx.Set<Data.Models.HolidayCompensationRuleSet>());
        await Do(ctx.Set<Data.Models.Invoice>());
        await Do(ctx.Set<Data.Models.InvoicePosition>());
        await Do(ctx.Set<Data.Models.Job>());
        await Do(ctx.Set<Data.Models.JourneyGroup>());
        await Do(ctx.Set<Data.Models.JourneyGroupBranch>());
        await Do(ctx.Set<Data.Models.JourneyTimetable>());
        await Do(ctx.Set<Data.Models.JourneyTimetableProductionDefault>());
        await Do(ctx.Set<Data.Models.Location>());
        await Do(ctx.Set<Data.Models.LocationAttachment>());
        await Do(ctx.Set<Data.Models.LocationGroup>());
        await Do(ctx.Set<Data.Models.LocationRate>());
        await Do(ctx.Set<Data.Models.MailingList>());
        await Do(ctx.Set<Data.Models.MailingListAdditionalDataRule>());
        await Do(ctx.Set<Data.Models.MailingListEntry>());
        await Do(ctx.Set<Data.Models.MainGenre>());
        await Do(ctx.Set<Data.Models.MeasureGroup>());
        await Do(ctx.Set<Data.Models.MeasureGroupContent>());
        await Do(ctx.Set<Data.Models.MeasureParticipation>());
        await Do(ctx.Set<Data.Models.MeasureParticipationAttachment>());
        await Do(ctx.Set<Data.Models.MeasureType>());
        await Do(ctx.Set<Data.Models.MeasureTypeAttachment>());
        await Do(ctx.Set<Data.Models.MeasureTypeCategory>());
        await Do(ctx.Set<Data.Models.MeasureTypePriority>());
        await Do(ctx.Set<Data.Models.MeasureTypesInActivity>());
        // The entity type read through the query helper for the stored schema version is probed
        // here in the same way as every other set.
        await Do(ctx.Set<Data.Models.Nvdata>());
        await Do(ctx.Set<Data.Models.Order>());
        await Do(ctx.Set<Data.Models.OrderApprovalStatus>());
        await Do(ctx.Set<Data.Models.OrderAttachment>());
        await Do(ctx.Set<Data.Models.OrderDeliveryStatusType>());
        await Do(ctx.Set<Data.Models.OrderHistory>());
        await Do(ctx.Set<Data.Models.OrderPaymentStatusType>());
        await Do(ctx.Set<Data.Models.OrderPos>());
        await Do(ctx.Set<Data.Models.OrderTraveler>());
        await Do(ctx.Set<Data.Models.OrderValidationApprovalStatus>());
        await Do(ctx.Set<Data.Models.OrderValidationType>());
        await Do(ctx.Set<Data.Models.OwnerGroup>());
        await Do(ctx.Set<Data.Models.OwnerGroupSetting>());
        await Do(ctx.Set<Data.Models.Permission>());
        await Do(ctx.Set<Data.Models.PersContractValidationStatus>());
        await Do(ctx.Set<Data.Models.PersContractValidationType>());
        await Do(ctx.Set<Data.Models.PersoParameter>());
        // The order of these calls only sets the order of blocks on the page; each probe is
        // independent of the others apart from sharing the context.
        await Do(ctx.Set<Data.Models.Person>());
        await Do(ctx.Set<Data.Models.PersonAdditionalDataType>());
        await Do(ctx.Set<Data.Models.PersonAdditionalData>());
        await Do(ctx.Set<Data.Models.PersonAddress>());
        await Do(ctx.Set<Data.Models.PersonAttachment>());
        await Do(ctx.Set<Data.Models.PersonAttachmentCategory>());
        await Do(ctx.Set<Data.Models.PersonCategory>());
        await Do(ctx.Set<Data.Models.PersonContactData>());
        await Do(ctx.Set<Data.Models.PersonDetail>());
        await Do(ctx.Set<Data.Models.PersonEmployee>());
        await Do(ctx.Set<Data.Models.PersonFeeNote>());
        await Do(ctx.Set<Data.Models.PersonField>());
        await Do(ctx.Set<Data.Models.PersonFieldData>());
        await Do(ctx.Set<Data.Models.PersonInCategory>());
        await Do(ctx.Set<Data.Models.PersonMemo>());
        await Do(ctx.Set<Data.Models.PersonMemoType>());
        await Do(ctx.Set<Data.Models.PersonPermission>());
        await Do(ctx.Set<Data.Models.PersonRelation>());
        await Do(ctx.Set<Data.Models.PersonRequiredMeasureType>());
        await Do(ctx.Set<Data.Models.PersonStatus>());
        await Do(ctx.Set<Data.Models.PersonStatusType>());
        await Do(ctx.Set<Data.Models.PlanColumn>());
        await Do(ctx.Set<Data.Models.PlanColumnContent>());
        await Do(ctx.Set<Data.Models.PlanExport>());
        await Do(ctx.Set<Data.Models.PlanLayout>());
        await Do(ctx.Set<Data.Models.PlanPermissionSetting>());
        await Do(ctx.Set<Data.Models.PriceCategory>());
        await Do(ctx.Set<Data.Models.Production>());
        await Do(ctx.Set<Data.Models.ProductionAttachment>());
        await Do(ctx.Set<Data.Models.ProductionAttachmentCategory>());
        await Do(ctx.Set<Data.Models.ProductionBonu>());
        await Do(ctx.Set<Data.Models.ProductionCost>());
        await Do(ctx.Set<Data.Models.ProductionCostType>());
        await Do(ctx.Set<Data.Models.ProductionDeparmentData>());
        await Do(ctx.Set<Data.Models.ProductionDetail>());
        await Do(ctx.Set<Data.Models.ProductionFieldData>());
        await Do(ctx.Set<Data.Models.ProductionFieldType>());
        await Do(ctx.Set<Data.Models.ProductionInSeason>());
        await Do(ctx.Set<Data.Models.ProductionPartner>());
        await Do(ctx.Set<Data.Models.ProductionResource>());
        await Do(ctx.Set<Data.Models.ProductionSet>());
        await Do(ctx.Set<Data.Models.ProductionSetItem>());
        await Do(ctx.Set<Data.Models.ProductionTaskDependencyTemplate>());
        await Do(ctx.Set<Data.Models.ProductionTaskTemplate>());
        await Do(ctx.Set<Data.Models.ProductionTemplate>());
        await Do(ctx.Set<Data.Models.ProductionTimeFlow>());
        await Do(ctx.Set<Data.Models.ProjectTask>());
        await Do(ctx.Set<Data.Models.ProjectTaskDependency>());
        await Do(ctx.Set<Data.Models.ProjectTaskMember>());
        await Do(ctx.Set<Data.Models.ProjectTaskType>());
        await Do(ctx.Set<Data.Models.Qualification>());
        await Do(ctx.Set<Data.Models.QualificationCategory>());
        await Do(ctx.Set<Data.Models.QualificationPerson>());
        await Do(ctx.Set<Data.Models.QualificationRequiredMeasureType>());
        await Do(ctx.Set<Data.Models.QualificationRole>());
        await Do(ctx.Set<Data.Models.Rapport>());
        await Do(ctx.Set<Data.Models.RapportColumn>());
        await Do(ctx.Set<Data.Models.Reminder>());
        await Do(ctx.Set<Data.Models.RepertoireCategory>());
        await Do(ctx.Set<Data.Models.Resource>());
        await Do(ctx.Set<Data.Models.ResourceAttachment>());
        await Do(ctx.Set<Data.Models.ResourceBlockPeriod>());
        await Do(ctx.Set<Data.Models.ResourceContainer>());
        await Do(ctx.Set<Data.Models.ResourceContainerAttachment>());
        await Do(ctx.Set<Data.Models.ResourceContainerAttachmentsCategory>());
        await Do(ctx.Set<Data.Models.ResourceCreationPartList>());
        await Do(ctx.Set<Data.Models.ResourceFieldData>());
        await Do(ctx.Set<Data.Models.ResourceFieldType>());
        await Do(ctx.Set<Data.Models.ResourceInContainer>());
        await Do(ctx.Set<Data.Models.ResourceObject>());
        await Do(ctx.Set<Data.Models.ResourceObjectAttachment>());
        await Do(ctx.Set<Data.Models.ResourceObjectBorrow>());
        await Do(ctx.Set<Data.Models.ResourceObjectBorrowSet>());
        await Do(ctx.Set<Data.Models.ResourceObjectCondition>());
        await Do(ctx.Set<Data.Models.ResourceObjectFieldData>());
        await Do(ctx.Set<Data.Models.ResourceObjectInsurance>());
        await Do(ctx.Set<Data.Models.ResourceObjectMonetaryValue>());
        await Do(ctx.Set<Data.Models.ResourceObjectPerson>());
        await Do(ctx.Set<Data.Models.ResourceType>());
        await Do(ctx.Set<Data.Models.ResourceTypeCategory>());
        await Do(ctx.Set<Data.Models.Role>());
        await Do(ctx.Set<Data.Models.RoleBonu>());
        await Do(ctx.Set<Data.Models.RoleCategory>());
        await Do(ctx.Set<Data.Models.RoleJobStep>());
        await Do(ctx.Set<Data.Models.RoleJobStepAttachment>());
        await Do(ctx.Set<Data.Models.RoleJobStepCategory>());
        await Do(ctx.Set<Data.Models.RolePositionInfo>());
        await Do(ctx.Set<Data.Models.RoleSeason>());
        await Do(ctx.Set<Data.Models.RoleType>());
        await Do(ctx.Set<Data.Models.RoleTypeCategory>());
        await Do(ctx.Set<Data.Models.RolesScene>());
        await Do(ctx.Set<Data.Models.RuleCriteriaSelection>());
        await Do(ctx.Set<Data.Models.SalaryLevel>());
        await Do(ctx.Set<Data.Models.SalaryLevelData>());
        await Do(ctx.Set<Data.Models.SaleState>());
        await Do(ctx.Set<Data.Models.Salutation>());
        await Do(ctx.Set<Data.Models.Scene>());
        await Do(ctx.Set<Data.Models.SchoolHoliday>());
        await Do(ctx.Set<Data.Models.Season>());
        await Do(ctx.Set<Data.Models.SeasonOwnerGroupSetting>());
        await Do(ctx.Set<Data.Models.SeasonPermission>());
        await Do(ctx.Set<Data.Models.SeasonSeatingPlanPriceCategory>());
        await Do(ctx.Set<Data.Models.SeatGroup>());
        await Do(ctx.Set<Data.Models.SeatingPlan>());
        await Do(ctx.Set<Data.Models.SeatingPlanPriceCategory>());
        await Do(ctx.Set<Data.Models.Serienbrief>());
        await Do(ctx.Set<Data.Models.Setting>());
        await Do(ctx.Set<Data.Models.ShiftType>());
        await Do(ctx.Set<Data.Models.StageDetail>());
        await Do(ctx.Set<Data.Models.Subscription>());
        await Do(ctx.Set<Data.Models.SubscriptionGroup>());
        await Do(ctx.Set<Data.Models.SubscriptionProduction>());
        await Do(ctx.Set<Data.Models.SubscriptionType>());
        await Do(ctx.Set<Data.Models.Taxes>());
        await Do(ctx.Set<Data.Models.TechnicalJob>());
        await Do(ctx.Set<Data.Models.Template>());
        await Do(ctx.Set<Data.Models.TicketPrice>());
        await Do(ctx.Set<Data.Models.TimeAccount>());
        await Do(ctx.Set<Data.Models.TimeAccountBudget>());
        await Do(ctx.Set<Data.Models.TimeAccountMonthValue>());
        await Do(ctx.Set<Data.Models.TimeAccountTarifSetting>());
        await Do(ctx.Set<Data.Models.TimeAccountUsage>());
        await Do(ctx.Set<Data.Models.Tour>());
        await Do(ctx.Set<Data.Models.TourAttachment>());
        await Do(ctx.Set<Data.Models.TourStatus>());
        await Do(ctx.Set<Data.Models.TourValidationStatus>());
        await Do(ctx.Set<Data.Models.ToursBonuse>());
        await Do(ctx.Set<Data.Models.ToursContract>());
        await Do(ctx.Set<Data.Models.ToursCost>());
        await Do(ctx.Set<Data.Models.ToursInventoryItem>());
        await Do(ctx.Set<Data.Models.Travel>());
        await Do(ctx.Set<Data.Models.TravelStep>());
        await Do(ctx.Set<Data.Models.TravelStepAttachment>());
        await Do(ctx.Set<Data.Models.TravelStepFieldData>());
        await Do(ctx.Set<Data.Models.TravelStepFieldType>());
        await Do(ctx.Set<Data.Models.TravelStepStatus>());
        await Do(ctx.Set<Data.Models.TravelStepTemplate>());
        await Do(ctx.Set<Data.Models.TravelStepType>());
        await Do(ctx.Set<Data.Models.TravelStepsTemplateStep>());
        await Do(ctx.Set<Data.Models.UpdateLog>());
        await Do(ctx.Set<Data.Models.User>());
        await Do(ctx.Set<Data.Models.UserFeature>());
        await Do(ctx.Set<Data.Models.UserFeatureDefault>());
        await Do(ctx.Set<Data.Models.UserGroupMember>());
        await Do(ctx.Set<Data.Models.UserManagedGroup>());
        await Do(ctx.Set<Data.Models.UserLicense>());
        await Do(ctx.Set<Data.Models.Variant>());
        await Do(ctx.Set<Data.Models.WageDataExportProfile>());
        await Do(ctx.Set<Data.Models.WageType>());
        await Do(ctx.Set<Data.Models.WarningLog>());
        await Do(ctx.Set<Data.Models.WebCalendarProfile>());
        await Do(ctx.Set<Data.Models.Work>());
        await Do(ctx.Set<Data.Models.WorkArea>());
        await Do(ctx.Set<Data.Models.WorkAreaGroupMember>());
        await Do(ctx.Set<Data.Models.WorkCreator>());
        await Do(ctx.Set<Data.Models.WorkVersion>());
        await Do(ctx.Set<Data.Models.WorkVersionRole>());
        await Do(ctx.Set<Data.Models.WorkVersionRolesQualification>());
        await Do(ctx.Set<Data.Models.WorkVersionRolesRepertoire>());
        await Do(ctx.Set<Data.Models.WorkVersionTimeFlow>());

        // The list continues after the blank line. These probes run in the same sequence and write
        // into the same "Tables" section as the ones above.
        await Do(ctx.Set<Data.Models.WorkingTimeModel>());
        await Do(ctx.Set<Data.Models.WorkingTimeModelDay>());
        await Do(ctx.Set<Data.Models.YearClosePeriod>());
        // Last probe; when the "table" filter matches none of the listed entity names, no query
        // runs in this whole list.
        await Do(ctx.Set<Data.Models.YearCloseType>());
        // Closes the "Tables" section opened before the first probe.
        await WriteValueToStream(Response.Body, $"</div>");
        // Every fragment has already been flushed by the helper, so this final flush only makes
        // sure nothing is left buffered before the action completes.
        await Response.Body.FlushAsync();

        // The body has already been written, so the action returns a result that writes nothing. A
        // result that produced content would append it after the HTML already sent, and could not
        // change the status code, because the response started with the first write.
        return new EmptyResult();
    }
}
