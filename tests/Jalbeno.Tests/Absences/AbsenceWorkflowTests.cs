/*
 * Runs the leave-request workflow end to end against a PostgreSQL schema of its own.
 * AbsenceWorkflowDatabase drops and recreates that schema, builds the JalbenoContext tables plus
 * only those workflow tables still missing, and seeds the reference rows, users and group
 * memberships that every test in the class shares. AbsenceWorkflowTests sends each request as a
 * chosen user id, in a fresh scope and HttpContext, into the Giraffe endpoint list, and reads the
 * status code and JSON body back from memory. The helpers build on each other: StoreConfiguration
 * saves a trigger → approval configuration, FileRequest files a request against it, Approve
 * reviews the approval node, and MyRequest and Outbox read the results. All tests share one
 * fixture, so the outbox is compared from a count taken beforehand rather than as a whole.
 */
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Absents;
using Absents.Db;
using Jalbeno.Absences.Config;
using Jalbeno.AppServer.Helper;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Mailing;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Npgsql;
using Xunit;
using static Absents.AbstractWorkflow;

namespace Jalbeno.Tests.Absences;

/// <summary>
/// A schema of its own in the test database with the tables of JalbenoContext and of the absence workflow (made from their
/// models, as the program's MigrateDbService does), an administrator (member of MasterAdmin), a requester with a person and an
/// approver; requests go through the endpoint list that AddAbsenceEndpoints mounts.
/// </summary>
public sealed class AbsenceWorkflowDatabase : IAsyncLifetime
{
    /// <summary>
    /// Dropped with CASCADE both before and after the tests, so nothing kept in this schema
    /// outlives the fixture; CalendarServiceTests uses a different schema name in the same way.
    /// </summary>
    const string Schema = "jalbeno_test_absences";
    /// <summary>
    /// JALBENO_TEST_DB overrides the local default when it is set; the schema-level SQL in
    /// ExecuteAsync runs on this string without a search path.
    /// </summary>
    static readonly string Server = Environment.GetEnvironmentVariable("JALBENO_TEST_DB") ?? "Host=127.0.0.1;Port=5432;Database=jalbeno;Username=jalbeno;Password=jalbeno";

    /// <summary>
    /// The root provider built in InitializeAsync; each request and each check creates its own
    /// scope from it, so each gets fresh DbContext instances and nothing tracked from an earlier
    /// step.
    /// </summary>
    public ServiceProvider Services { get; private set; } = null!;
    /// <summary>
    /// These ids are assigned only at the end of InitializeAsync, after the rows are saved and
    /// their generated keys are known; until then they hold 0.
    /// </summary>
    public int AdminId { get; private set; }
    public int RequesterId { get; private set; }
    public int ApproverId { get; private set; }
    public int DispoAdminId { get; private set; }
    public int ShiftTypeId { get; private set; }

    public async Task InitializeAsync()
    {
        // Dropping first means a run starts from an empty schema even if an earlier run left one
        // behind.
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE; CREATE SCHEMA {Schema};");
        // The search path puts the test schema first, so the unqualified tables that both contexts
        // create and query land in it, with public as the fallback.
        var cs = $"{Server};Search Path={Schema},public";
        var services = new ServiceCollection();
        services.AddLogging();
        // Send later sets HttpContext on the request scope's accessor, so code that resolves
        // IHttpContextAccessor sees the test request.
        services.AddHttpContextAccessor();
        // Both contexts use the same connection string, so they read and write the same schema and
        // the same rows.
        services.AddDbContext<AbsentApprovalWorkflowDb>(o => o.UseNpgsql(cs));
        services.AddDbContext<JalbenoContext>(o => o.UseNpgsql(cs));
        Services = services.BuildServiceProvider();

        using var scope = Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        // The JalbenoContext tables are created first; the workflow model's differences are then
        // filtered against what already exists.
        await ctx.EnsureJalbenoSchemaAsync();
        var db = scope.ServiceProvider.GetRequiredService<AbsentApprovalWorkflowDb>();
        // The design-time model carries the metadata that the differ and the SQL generator need.
        var model = db.GetService<IDesignTimeModel>().Model;
        // Only the tables JalbenoContext's schema lacks, as MigrateDbService does.
        var existing = (await ctx.Database.SqlQueryRaw<string>("SELECT tablename AS \"Value\" FROM pg_tables WHERE schemaname = {0}", Schema).ToListAsync()).ToHashSet();
        // Collects the names of the tables that will be created, so the operations belonging to
        // those tables can be kept as well.
        var tables = new HashSet<string>();
        // Diffing from null against the model yields the operations that create everything. The
        // filter keeps a CreateTableOperation only for a table not in existing, and HashSet.Add
        // also drops a repeated name. Any other table operation is kept only if its table was
        // kept. Because ToList walks the list in order, this works only when each create comes
        // before its table's other operations.
        var operations = db.GetService<IMigrationsModelDiffer>().GetDifferences(null, model.GetRelationalModel())
            .Where(o => o is CreateTableOperation t ? !existing.Contains(t.Name) && tables.Add(t.Name) : o is ITableMigrationOperation t2 && tables.Contains(t2.Table)).ToList();
        // Generates SQL for the kept operations and runs it on the workflow context's own
        // connection.
        await db.GetService<IMigrationCommandExecutor>().ExecuteNonQueryAsync(
            db.GetService<IMigrationsSqlGenerator>().Generate(operations, model), db.GetService<IRelationalConnection>());

        // Minimal reference rows, saved before the group and person because their generated ids
        // are needed there as foreign keys.
        var status = new ActivityStatus { Name = "a", PrintName = "a" };
        var castStatus = new CastStatus { Name = "a" };
        var salutation = new Salutation { Name = "Frau" };
        var shiftType = new ShiftType { Name = "Urlaub", TimeAccount = new TimeAccount { Name = "Urlaub", YearCloseType = new YearCloseType { Name = "Jahr" } } };
        ctx.AddRange(status, castStatus, salutation, shiftType);
        await ctx.SaveChangesAsync();
        // The group needs the status and cast status ids, which exist only after the first save; a
        // second save is needed before the person can use the group id.
        var group = new OwnerGroup { Name = "Haus", DefaultActivityStatusId = status.ActivityStatusId, DefaultPerformanceCastStatusId = castStatus.CastStatusId };
        ctx.Add(group);
        await ctx.SaveChangesAsync();
        // The only person in the schema; it is linked to the requester, so requests are filed for
        // it and listed under its name.
        var person = new Person { FirstName = "Rita", LastName = "Reger", KeyName = "reger", MatchCode = "reger", CompanyName = "", SalutationId = salutation.SalutationId, OwnerGroupId = group.OwnerGroupId };
        ctx.Add(person);
        await ctx.SaveChangesAsync();
        // Fills the string columns with empty strings; only the requester is given a person.
        User NewUser(string name, UserType type, int? personId = null) =>
            new() { UserName = name, UserType = type, TreePath = "", Note = "", PasswordHash = "", ResetPasswordToken = "", PersonId = personId };
        // Roles are users of type DatabaseRole; a user joins a role through UserGroupMember, with
        // the role user's id as UserGroupId.
        var masterAdmin = NewUser("MasterAdmin", UserType.DatabaseRole);
        var admin = NewUser("admin", UserType.User);
        var requester = NewUser("rita", UserType.User, person.PersonId);
        var approver = NewUser("chef", UserType.User);
        var dispoAdmins = NewUser("DispoAdmin", UserType.DatabaseRole);
        var dispoAdmin = NewUser("dispo", UserType.User);
        ctx.AddRange(masterAdmin, admin, requester, approver, dispoAdmins, dispoAdmin);
        await ctx.SaveChangesAsync();
        // The admin joins MasterAdmin and the dispo user joins DispoAdmin; the requester and the
        // approver belong to no group.
        ctx.Add(new UserGroupMember { UserGroupId = masterAdmin.UserId, UserId = admin.UserId });
        ctx.Add(new UserGroupMember { UserGroupId = dispoAdmins.UserId, UserId = dispoAdmin.UserId });
        await ctx.SaveChangesAsync();
        (AdminId, RequesterId, ApproverId, DispoAdminId, ShiftTypeId) = (admin.UserId, requester.UserId, approver.UserId, dispoAdmin.UserId, shiftType.ShiftTypeId);
    }

    /// <summary>
    /// The provider is disposed before the schema is dropped.
    /// </summary>
    public async Task DisposeAsync()
    {
        await Services.DisposeAsync();
        await ExecuteAsync($"DROP SCHEMA IF EXISTS {Schema} CASCADE;");
    }

    /// <summary>
    /// Opens a connection of its own without the test search path; it is used only to create and
    /// drop the schema.
    /// </summary>
    static async Task ExecuteAsync(string sql)
    {
        await using var connection = new NpgsqlConnection(Server);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        await command.ExecuteNonQueryAsync();
    }
}

/// <summary>The leave-request workflow as its users meet it: an approval configuration, a request for two days, its approval.</summary>
public class AbsenceWorkflowTests : IClassFixture<AbsenceWorkflowDatabase>
{
    private readonly AbsenceWorkflowDatabase _db;

    public AbsenceWorkflowTests(AbsenceWorkflowDatabase db) => _db = db;

    /// <summary>
    /// Builds a new DefaultHttpContext in a new scope for each call and authenticates it by a
    /// NameIdentifier claim that holds the user id. The path is split at the first '?':
    /// "/api/absent-approval/my-requests?Page=1&amp;PageSize=50" gives Path
    /// "/api/absent-approval/my-requests" and QueryString "?Page=1&amp;PageSize=50". An empty
    /// response gives a default JsonElement, and Clone gives an element that no longer depends on
    /// the parsed document.
    /// </summary>
    private async Task<(int Status, JsonElement Body)> Send(int userId, string method, string path, object? body = null)
    {
        using var scope = _db.Services.CreateScope();
        var ctx = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = ctx;
        var query = path.IndexOf('?');
        ctx.Request.Method = method;
        ctx.Request.Path = query < 0 ? path : path[..query];
        if (query >= 0) ctx.Request.QueryString = new QueryString(path[query..]);
        ctx.User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, userId.ToString())], "test"));
        // The body is serialized with Giraffe's default serializer and given to the request as a
        // stream.
        if (body != null) ctx.Request.Body = new MemoryStream(Giraffe.Json.Serializer.Default.SerializeToBytes(body));
        var response = new MemoryStream();
        ctx.Response.Body = response;
        // choose tries the handlers in turn and, with earlyReturn as the next step, returns the
        // result of the one that matched; a null result means no handler took the request, so the
        // assert fails on an unmatched path.
        var handled = await Giraffe.Core.choose(global::Jalbeno.Absences.AbsenceEndpoints.giraffeEndpoints, Giraffe.Core.earlyReturn).Invoke(ctx);
        Assert.NotNull(handled);
        var text = Encoding.UTF8.GetString(response.ToArray());
        return (ctx.Response.StatusCode, text.Length == 0 ? default : JsonDocument.Parse(text).RootElement.Clone());
    }

    /// <summary>
    /// Each call draws a new Guid, so two nodes never share an id; every node gets the same label
    /// and the zero position.
    /// </summary>
    private static GraphNode<AbsentApprovalConfigNodeDetails> Node(AbsentApprovalConfigNodeDetails details) =>
        new(NodeId.NewNodeId(Guid.NewGuid()), FSharpOption<string>.Some("Schritt"), null, details, XYPositionModule.zero);

    /// <summary>
    /// Joins neighbouring nodes into a chain in the order given: [trigger, approval, notify] gives
    /// the edges trigger→approval and approval→notify. The shift type and user lists are empty, the
    /// description field is off, and the modules are passed through.
    /// </summary>
    private static AbsentApprovalConfig Config(ts_Module[] modules, params GraphNode<AbsentApprovalConfigNodeDetails>[] nodes) =>
        new("Urlaub", ListModule.OfArray(nodes), ListModule.OfSeq(nodes.Zip(nodes.Skip(1), (a, b) => Edge.New(a.Id, b.Id))), FSharpList<ShiftTypeId>.Empty,
            FSharpList<UserId>.Empty, new RequestFormSettings(new DescriptionFieldSettings(false, null, null, null)), ListModule.OfArray(modules));

    /// <summary>Stores a configuration trigger → approval by the approver; answers its id and the id of its approval node.</summary>
    private async Task<(int ConfigId, NodeId ApprovalNode)> StoreConfiguration(int? userId = null, params ts_Module[] modules)
    {
        // A static approval step whose only approver is the fixture's approver; neither Skippable
        // flag is set.
        var approval = Node(AbsentApprovalConfigNodeDetails.NewStaticApproval(new StaticApprovalStep(FSharpOption<string>.Some("Leitung"),
            ListModule.OfSeq(new[] { UserId.NewUserId(_db.ApproverId) }), Skippable<bool>.Skip, Skippable<bool>.Skip)));
        // Sends as the admin unless another user is given; a 200 answer carries the new
        // configuration's id as its body.
        var (status, body) = await Send(userId ?? _db.AdminId, "POST", "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config(modules, Node(AbsentApprovalConfigNodeDetails.Trigger), approval)));
        Assert.Equal(200, status);
        return (body.GetInt32(), approval.Id);
    }

    /// <summary>
    /// The requester files a fixed two-day absence with no times and a description; the 200 answer
    /// carries the new request's id.
    /// </summary>
    private async Task<int> FileRequest(int configId)
    {
        var request = AbsentApprovalCommand.NewRequestApproval(new RequestAbsentApproval(configId, ShiftTypeId.NewShiftTypeId(_db.ShiftTypeId),
            new DateOnly(2027, 5, 3), null, new DateOnly(2027, 5, 4), null, FSharpOption<string>.Some("Umzug")));
        var (status, body) = await Send(_db.RequesterId, "POST", "/api/absent-approval/command", new AbsentApprovalApi.AbsentApprovalRequest(request));
        Assert.Equal(200, status);
        return body.GetInt32();
    }

    /// <summary>
    /// The approver approves the given node without a comment; the status is left to the caller to
    /// check.
    /// </summary>
    private Task<(int Status, JsonElement Body)> Approve(int requestId, NodeId node) =>
        Send(_db.ApproverId, "POST", "/api/absent-approval/command",
            new AbsentApprovalApi.AbsentApprovalRequest(AbsentApprovalCommand.NewReview(requestId, node, new Review(ApprovalDecision.Approve, null))));

    /// <summary>
    /// Reads the first page of 50; Single fails if the request is missing from the list or appears
    /// twice.
    /// </summary>
    private async Task<JsonElement> MyRequest(int requestId)
    {
        var (status, body) = await Send(_db.RequesterId, "GET", "/api/absent-approval/my-requests?Page=1&PageSize=50");
        Assert.Equal(200, status);
        return body.GetProperty("items").EnumerateArray().Single(x => x.GetProperty("id").GetInt32() == requestId);
    }

    [Fact]
    public async Task An_administrator_stores_an_approval_configuration()
    {
        var (configId, _) = await StoreConfiguration();

        var (status, body) = await Send(_db.AdminId, "GET", $"/api/absent-approval/config/get?AbsentApprovalConfigId={configId}");
        Assert.Equal(200, status);
        // A configuration that was just stored is returned as active.
        Assert.True(body.GetProperty("isActive").GetBoolean());
    }

    [Fact]
    public async Task A_module_admin_stores_a_configuration_of_their_module()
    {
        // The member of DispoAdmin administers velmetraDispo's configurations (StoreConfiguration asserts 200).
        var (configId, _) = await StoreConfiguration(_db.DispoAdminId, ts_Module.velmetraDispo);

        // Reaching this line already means the store succeeded, since StoreConfiguration asserts a
        // 200 status.
        Assert.True(configId > 0);
    }

    [Fact]
    public async Task A_configuration_without_an_approval_node_is_refused()
    {
        // The chain holds only a trigger, so validation refuses it and the endpoint answers 422
        // with the message in detail.
        var (status, body) = await Send(_db.AdminId, "POST", "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config([], Node(AbsentApprovalConfigNodeDetails.Trigger))));

        Assert.Equal(422, status);
        Assert.Contains("No approval nodes", body.GetProperty("detail").GetString());
    }

    [Fact]
    public async Task A_user_files_a_leave_request_for_two_days()
    {
        var requestId = await FileRequest((await StoreConfiguration()).ConfigId);

        var mine = await MyRequest(requestId);
        Assert.Equal("2027-05-03", mine.GetProperty("startDate").GetString());
        Assert.Equal("2027-05-04", mine.GetProperty("endDate").GetString());
        // The JSON carries the enum as a number, so it is compared with eStatusStatus.request cast
        // to int.
        Assert.Equal((int)eStatusStatus.request, mine.GetProperty("approvalStatus").GetInt32());
    }

    [Fact]
    public async Task Filing_a_request_queues_the_mail_that_asks_the_approver_in_the_outbox()
    {
        // The outbox is shared by every test in the class, so only the rows added after this count
        // are examined; Outbox orders by id, so the new rows come last.
        var before = await Outbox();

        await FileRequest((await StoreConfiguration()).ConfigId);

        var mails = (await Outbox()).Skip(before.Count).ToList();
        // The approver is found by the serialized form of the UserId union: approver id 4 gives
        // {"Case":"UserId","Fields":[4]}. The doubled braces put literal braces into the
        // interpolated string.
        Assert.Contains(mails, m => m.Contains("Ihre Genehmigung ist erforderlich") && m.Contains($"{{\"Case\":\"UserId\",\"Fields\":[{_db.ApproverId}]}}"));
    }

    /// <summary>
    /// Reads the rows without tracking, ordered by OutboxId, and serializes each Data with
    /// TinyEventStore's JSON, so the tests can search the mails as text.
    /// </summary>
    private async Task<List<string>> Outbox()
    {
        using var scope = _db.Services.CreateScope();
        var items = await scope.ServiceProvider.GetRequiredService<AbsentApprovalWorkflowDb>().OutboxItems.AsNoTracking().OrderBy(x => x.OutboxId).ToListAsync();
        return items.Select(x => TinyEventStore.Json.serialize(x.Data)).ToList();
    }

    [Fact]
    public async Task A_filed_request_is_seen_through_JalbenoContext_with_its_approvers()
    {
        var requestId = await FileRequest((await StoreConfiguration()).ConfigId);

        using var scope = _db.Services.CreateScope();
        // The request id returned by the workflow is used as a PersonStatusId, so the row the
        // workflow wrote is read back through the other context.
        var status = await scope.ServiceProvider.GetRequiredService<JalbenoContext>().PersonStatuses
            .Include(s => s.AbsenceLeaveRequestApprovers).SingleAsync(s => s.PersonStatusId == requestId);
        Assert.Equal((new DateOnly(2027, 5, 3), new DateOnly(2027, 5, 4), eStatusStatus.request), (status.StartDate, status.EndDate, status.ApprovalStatus));
        // Exactly one approver row is linked, and it is the approver named in the configuration's
        // approval node.
        Assert.Equal(_db.ApproverId, Assert.Single(status.AbsenceLeaveRequestApprovers).UserId);
    }

    [Fact]
    public async Task The_approver_sees_the_request_among_their_approvals()
    {
        var requestId = await FileRequest((await StoreConfiguration()).ConfigId);

        // OnlyOpen=true still lists the request, because it has not been reviewed yet.
        var (status, body) = await Send(_db.ApproverId, "GET", "/api/absences/my-approvals?Page=1&PageSize=50&OnlyOpen=true");
        Assert.Equal(200, status);
        var item = body.GetProperty("items").EnumerateArray().Single(x => x.GetProperty("id").GetInt32() == requestId);
        // personName is built from the first and last name of the person linked to the requester.
        Assert.Equal("Rita Reger", item.GetProperty("personName").GetString());
    }

    [Fact]
    public async Task Once_approved_the_requester_sees_the_request_approved()
    {
        var (configId, node) = await StoreConfiguration();
        var requestId = await FileRequest(configId);

        Assert.Equal(200, (await Approve(requestId, node)).Status);

        Assert.Equal((int)eStatusStatus.approved, (await MyRequest(requestId)).GetProperty("approvalStatus").GetInt32());
    }

    [Fact]
    public async Task Approving_a_step_a_second_time_is_refused()
    {
        var (configId, node) = await StoreConfiguration();
        var requestId = await FileRequest(configId);
        // The result of the first approval is not checked here; the test is about the second one.
        await Approve(requestId, node);

        // The same node is reviewed again; it is refused with 422 and this exact detail.
        var (status, body) = await Approve(requestId, node);

        Assert.Equal(422, status);
        Assert.Equal("Approval already given", body.GetProperty("detail").GetString());
    }

    [Fact]
    public void A_review_keeps_the_time_the_approval_node_was_created()
    {
        // The node's creation time; the event below is stamped three days later, so a projection
        // that took the event time would fail the assert.
        var created = new DateTimeOffset(2027, 1, 4, 8, 0, 0, TimeSpan.Zero);
        var nodeId = NodeId.NewNodeId(Guid.NewGuid());
        var approver = UserId.NewUserId(_db.ApproverId);
        // One approval step whose only approval, for the approver, is still pending.
        var step = new ApprovalStep(ListModule.OfSeq(new[] { new Approval(approver, ApprovalAddedReason.StaticalyDefined, null, ApprovalResult.Pending, null) }),
            null, FSharpList<Tuple<PersonId, ApprovalAddedReason>>.Empty, Skippable<bool>.Skip, Skippable<bool>.Skip, ApprovalResult.Pending);
        // Starts from DefaultApproval and copies every field except the nodes, which become a
        // single approval node created at created.
        var s = Projections.DefaultApproval;
        var state = new AbsenceRequestApproval(s.userId, s.absentTypeId, s.description, s.createdByUserId, s.createdForPersonId, s.createdAt, s.period, s.result,
            ListModule.OfSeq(new[] { new AbsentApprovalNode(nodeId, AbsentApprovalNodeDetails.NewApproval(step), created, null) }), s.edges, s.processParameters, s.workflowState);
        // An envelope carrying the approver's review of that node, with the approver as the
        // principal in its header.
        var reviewed = new TinyEventStore.EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>(1u, 0,
            AbsenceRequestEvent.NewApprovalStepReviewed(nodeId, new Reviewed(ReviewResult.Approved, null)), TinyEventStore.EventId.New(), null, null, 2u,
            created.AddDays(3), new AbsenceRequestEventHeader(PrincipalId.NewUserId(approver)));

        // apply must leave exactly one node.
        var node = Assert.Single(Projections.apply(state, reviewed).nodes);

        Assert.Equal(created, node.createdAt);
        // After apply, the node's single approval is approved while its createdAt stays as it was.
        Assert.True(Assert.Single(((AbsentApprovalNodeDetails.Approval)node.details).Item.approvals).ResultValue.IsApproved);
    }

    [Fact]
    public async Task Rejecting_a_request_tells_the_notified_users_it_was_rejected()
    {
        var approval = Node(AbsentApprovalConfigNodeDetails.NewStaticApproval(new StaticApprovalStep(FSharpOption<string>.Some("Leitung"),
            ListModule.OfSeq(new[] { UserId.NewUserId(_db.ApproverId) }), Skippable<bool>.Skip, Skippable<bool>.Skip)));
        // A notify node for the dispo user, placed after the approval node in the chain.
        var notify = Node(AbsentApprovalConfigNodeDetails.NewNotifyUsers(new NotifyUsersStep(null, ListModule.OfSeq(new[] { UserId.NewUserId(_db.DispoAdminId) }))));
        var (status, body) = await Send(_db.AdminId, "POST", "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config([], Node(AbsentApprovalConfigNodeDetails.Trigger), approval, notify)));
        Assert.Equal(200, status);
        var requestId = await FileRequest(body.GetInt32());
        // Counted after filing, so the mails queued by filing itself are left out.
        var before = await Outbox();

        Assert.Equal(200, (await Send(_db.ApproverId, "POST", "/api/absent-approval/command", new AbsentApprovalApi.AbsentApprovalRequest(
            AbsentApprovalCommand.NewReview(requestId, approval.Id, new Review(ApprovalDecision.Reject, null))))).Status);

        // Keeps only the new mails addressed to the dispo user, matched by the same serialized
        // UserId form.
        var notified = (await Outbox()).Skip(before.Count).Where(m => m.Contains($"{{\"Case\":\"UserId\",\"Fields\":[{_db.DispoAdminId}]}}")).ToList();
        // There must be a rejection notice and no acceptance notice.
        Assert.Contains(notified, m => m.Contains("Ein Abwesenheitsantrag wurde abgelehnt"));
        Assert.DoesNotContain(notified, m => m.Contains("Ein Abwesenheitsantrag wurde angenommen"));
    }

    /// <summary>
    /// 003's OutboxService sends a queued row through the program's mailing service (the Development one, which only
    /// logs) to the recipient's primary e-mail, with $$BaseUrl$$ replaced, and marks it; a recipient without an address
    /// marks the row failed. A second pass sends neither again.
    /// </summary>
    [Fact]
    public async Task The_outbox_sends_a_queued_mail_once_and_marks_it()
    {
        // Gives the requester's person an e-mail contact; the approver has no person, so no
        // address can be found for them.
        using (var scope = _db.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var personId = (await ctx.Users.SingleAsync(u => u.UserId == _db.RequesterId)).PersonId!.Value;
            ctx.Add(new PersonContactData { PersonId = personId, DataValue = "rita@theater.test",
                CommunicationType = new CommunicationType { Name = "E-Mail", Format = "", Medium = KomTyp.kMail } });
            await ctx.SaveChangesAsync();
        }
        // One mail to the requester whose body has the $$BaseUrl$$ placeholder, and one to the
        // approver, who has no address; both carry the subject "Outbox-Test".
        var sent = new OutboxItem { Data = SideEffect.NewSendEmail(Email.New(UserId.NewUserId(_db.RequesterId), "Outbox-Test", "Link: $$BaseUrl$$/app/absences/my-absences/7")) };
        var failed = new OutboxItem { Data = SideEffect.NewSendEmail(Email.New(UserId.NewUserId(_db.ApproverId), "Outbox-Test", "-")) };
        // Collects every line that NoOpMailingService logs; the sent mail is checked in these
        // lines.
        var log = new MailLog();
        // Two passes, each in its own scope; rows are added only in the first, so the second pass
        // shows whether anything is sent again.
        for (var pass = 0; pass < 2; pass++)
        {
            using var scope = _db.Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<AbsentApprovalWorkflowDb>();
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            if (pass == 0)
            {
                db.OutboxItems.AddRange(sent, failed);
                await db.SaveChangesAsync();
            }
            // The base URL ends with a slash and the body puts another one after the placeholder,
            // yet the expected link has a single slash, so the replacement must not double it.
            await OutboxService.SendPendingMailsAsync(db, ctx, new NoOpMailingService(ctx, log), () => "https://jalbeno.test/", NullLogger.Instance);
        }

        // Both rows share the subject, so a single logged line shows both that the approver's mail
        // was not logged and that the second pass sent nothing again.
        var mail = Assert.Single(log.Lines, l => l.Contains("Outbox-Test"));
        Assert.Contains("To: rita@theater.test", mail);
        Assert.Contains("Link: https://jalbeno.test/app/absences/my-absences/7", mail);
        using var check = _db.Services.CreateScope();
        // Reads both rows fresh and untracked, ordered by OutboxId, and takes the first as the
        // sent row and the second as the failed one.
        var rows = await check.ServiceProvider.GetRequiredService<AbsentApprovalWorkflowDb>().OutboxItems.AsNoTracking()
            .Where(x => x.OutboxId == sent.OutboxId || x.OutboxId == failed.OutboxId).OrderBy(x => x.OutboxId).ToListAsync();
        // The sent row records the address it went to as the Ok value of its result.
        Assert.Equal("rita@theater.test", rows[0].Result.Value.Item1.ResultValue);
        // The failed row records the missing address as the Error value, with the approver's id in
        // the text.
        Assert.Equal($"No e-mail address for user {_db.ApproverId}", rows[1].Result.Value.Item1.ErrorValue);
    }

    /// <summary>
    /// A logger that records the formatted text of every Log call; it reports every level as
    /// enabled and has no scopes.
    /// </summary>
    private sealed class MailLog : ILogger<NoOpMailingService>
    {
        public List<string> Lines { get; } = new();
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) =>
            Lines.Add(formatter(state, exception));
    }
}
