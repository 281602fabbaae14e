/*
 * Drives the leave-request approval workflow over HTTP, with admin, requester and approver each
 * signed in on their own client by fake-login. The admin stores a configuration that chains a
 * trigger node to a static approval step for the approver. The requester files a two-day request
 * against that configuration, and the approver reviews it at the approval node. The tests check
 * what each party then reads back, that configurations missing nodes answer 422 with their reasons
 * in the detail, and that a second approval of the same step is refused. Request bodies are
 * written with Giraffe's default serializer so that the F# option, list and union values keep that
 * serializer's format.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Absents;
using Jalbeno.Absences.Config;
using Jalbeno.DataTypes.Enums;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Absents.AbstractWorkflow;

namespace Jalbeno.Tests.Server;

/// <summary>The leave-request workflow on the started server, one test a job, each user signed in by fake-login.</summary>
[Collection(ServerFactory.Collection)]
public class AbsenceServerTests
{

    private readonly ServerFactory _factory;

    public AbsenceServerTests(ServerFactory factory) => _factory = factory;

    /// <summary>
    /// Each call makes a new client and cookie session, so helpers that sign in again do not share
    /// a session.
    /// </summary>
    private async Task<(HttpClient Client, ServerFactory.AbsenceData Data)> SignIn(string userName)
    {
        var data = await _factory.EnsureAbsenceDataAsync();
        var client = _factory.CreateClient();
        var login = await client.PostAsJsonAsync("api/account/fake-login", new { userName, password = "" });
        // The login is asserted, so a refused login fails the test here rather than later as an
        // unexplained 401.
        Assert.True(login.IsSuccessStatusCode);
        return (client, data);
    }

    /// <summary>
    /// Returns the status as an int and the parsed body, or a default JsonElement when the body is
    /// empty, so callers must only read Body when the route answers content.
    /// </summary>
    private static async Task<(int Status, JsonElement Body)> Send(HttpClient client, HttpMethod method, string path, object? body = null)
    {
        using var request = new HttpRequestMessage(method, path);
        if (body != null)
            request.Content = new ByteArrayContent(Giraffe.Json.Serializer.Default.SerializeToBytes(body)) { Headers = { ContentType = new MediaTypeHeaderValue("application/json") } };
        using var response = await client.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        return ((int)response.StatusCode, text.Length == 0 ? default : JsonDocument.Parse(text).RootElement.Clone());
    }

    /// <summary>
    /// Each node gets a new random NodeId, the label "Schritt", null in the third position and the
    /// zero position.
    /// </summary>
    private static GraphNode<AbsentApprovalConfigNodeDetails> Node(AbsentApprovalConfigNodeDetails details) =>
        new(NodeId.NewNodeId(Guid.NewGuid()), FSharpOption<string>.Some("Schritt"), null, details, XYPositionModule.zero);

    /// <summary>
    /// Zip with Skip(1) pairs each node with its successor, so [trigger, approval] gives one edge
    /// trigger → approval, one node gives no edge, and no nodes give empty node and edge lists.
    /// </summary>
    private static AbsentApprovalConfig Config(params GraphNode<AbsentApprovalConfigNodeDetails>[] nodes) =>
        new("Urlaub", ListModule.OfArray(nodes), ListModule.OfSeq(nodes.Zip(nodes.Skip(1), (a, b) => Edge.New(a.Id, b.Id))), FSharpList<ShiftTypeId>.Empty,
            FSharpList<UserId>.Empty, new RequestFormSettings(new DescriptionFieldSettings(false, null, null, null)), FSharpList<ts_Module>.Empty);

    /// <summary>The administrator stores a configuration trigger → approval by the approver; answers its id and the approval node.</summary>
    private async Task<(int ConfigId, NodeId ApprovalNode)> StoreConfiguration()
    {
        var (admin, data) = await SignIn(ServerFactory.AdminName);
        // The step names the approver as its only user and passes Skip for both Skippable
        // settings.
        var approval = Node(AbsentApprovalConfigNodeDetails.NewStaticApproval(new StaticApprovalStep(FSharpOption<string>.Some("Leitung"),
            ListModule.OfSeq(new[] { UserId.NewUserId(data.ApproverId) }), Skippable<bool>.Skip, Skippable<bool>.Skip)));
        var (status, body) = await Send(admin, HttpMethod.Post, "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config(Node(AbsentApprovalConfigNodeDetails.Trigger), approval)));
        Assert.Equal(200, status);
        // The body is the new configuration id as a bare JSON number; the approval node's id is
        // returned too because a review must name it.
        return (body.GetInt32(), approval.Id);
    }

    /// <summary>The requester files a leave request for 3 and 4 May 2027; answers its id.</summary>
    private async Task<int> FileRequest(int configId)
    {
        var (requester, data) = await SignIn(ServerFactory.RequesterName);
        // Both dates carry null times, and the reason is passed as Some.
        var request = AbsentApprovalCommand.NewRequestApproval(new RequestAbsentApproval(configId, ShiftTypeId.NewShiftTypeId(data.ShiftTypeId),
            new DateOnly(2027, 5, 3), null, new DateOnly(2027, 5, 4), null, FSharpOption<string>.Some("Umzug")));
        var (status, body) = await Send(requester, HttpMethod.Post, "/api/absent-approval/command", new AbsentApprovalApi.AbsentApprovalRequest(request));
        Assert.Equal(200, status);
        return body.GetInt32();
    }

    /// <summary>
    /// The review approves with a null comment at the given node and is sent as the approver.
    /// </summary>
    private async Task<(int Status, JsonElement Body)> Approve(int requestId, NodeId node) =>
        await Send((await SignIn(ServerFactory.ApproverName)).Client, HttpMethod.Post, "/api/absent-approval/command",
            new AbsentApprovalApi.AbsentApprovalRequest(AbsentApprovalCommand.NewReview(requestId, node, new Review(ApprovalDecision.Approve, null))));

    private async Task<JsonElement> MyRequest(int requestId)
    {
        // Only the first page of 50 is read, so the request must be among those 50 or Single
        // throws.
        var (status, body) = await Send((await SignIn(ServerFactory.RequesterName)).Client, HttpMethod.Get, "/api/absent-approval/my-requests?Page=1&PageSize=50");
        Assert.Equal(200, status);
        return body.GetProperty("items").EnumerateArray().Single(x => x.GetProperty("id").GetInt32() == requestId);
    }

    [Fact]
    public async Task An_administrator_stores_an_approval_configuration()
    {
        var (configId, _) = await StoreConfiguration();

        var (status, body) = await Send((await SignIn(ServerFactory.AdminName)).Client, HttpMethod.Get, $"/api/absent-approval/config/get?AbsentApprovalConfigId={configId}");
        Assert.Equal(200, status);
        // A newly created configuration is expected to be active.
        Assert.True(body.GetProperty("isActive").GetBoolean());
    }

    [Fact]
    public async Task A_configuration_without_an_approval_node_is_refused()
    {
        var (status, body) = await Send((await SignIn(ServerFactory.AdminName)).Client, HttpMethod.Post, "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config(Node(AbsentApprovalConfigNodeDetails.Trigger))));

        Assert.Equal(422, status);
        Assert.Contains("No approval nodes", body.GetProperty("detail").GetString());
    }

    [Fact]
    public async Task A_configuration_refused_for_two_reasons_names_each_on_its_own_line()
    {
        // With no nodes at all, both reasons are expected, with the trigger reason first and each
        // on its own line; StartsWith allows further text after them.
        var (status, body) = await Send((await SignIn(ServerFactory.AdminName)).Client, HttpMethod.Post, "/api/absent-approval/config/create",
            new ConfigApi.CreateApprovalConfigRequest(Config()));

        Assert.Equal(422, status);
        Assert.StartsWith("No trigger\nNo approval nodes", body.GetProperty("detail").GetString());
    }

    [Fact]
    public async Task A_user_files_a_leave_request_for_two_days()
    {
        var requestId = await FileRequest((await StoreConfiguration()).ConfigId);

        var mine = await MyRequest(requestId);
        Assert.Equal("2027-05-03", mine.GetProperty("startDate").GetString());
        Assert.Equal("2027-05-04", mine.GetProperty("endDate").GetString());
        // Before any review, the request is still in the request status.
        Assert.Equal((int)eStatusStatus.request, mine.GetProperty("approvalStatus").GetInt32());
    }

    [Fact]
    public async Task The_approver_sees_the_request_among_their_approvals()
    {
        var requestId = await FileRequest((await StoreConfiguration()).ConfigId);

        var (status, body) = await Send((await SignIn(ServerFactory.ApproverName)).Client, HttpMethod.Get, "/api/absences/my-approvals?Page=1&PageSize=50&OnlyOpen=true");
        Assert.Equal(200, status);
        var item = body.GetProperty("items").EnumerateArray().Single(x => x.GetProperty("id").GetInt32() == requestId);
        // The approver's list shows the requester's full name from the seeded person.
        Assert.Equal("Rita Reger", item.GetProperty("personName").GetString());
    }

    [Fact]
    public async Task Once_approved_the_requester_sees_the_request_approved()
    {
        var (configId, node) = await StoreConfiguration();
        var requestId = await FileRequest(configId);

        // The configuration has a single approval step, so one approval is expected to complete
        // the request.
        Assert.Equal(200, (await Approve(requestId, node)).Status);

        Assert.Equal((int)eStatusStatus.approved, (await MyRequest(requestId)).GetProperty("approvalStatus").GetInt32());
    }

    [Fact]
    public async Task Approving_a_step_a_second_time_is_refused()
    {
        var (configId, node) = await StoreConfiguration();
        var requestId = await FileRequest(configId);
        // The first approval's result is not checked here; only the repeat is under test.
        await Approve(requestId, node);

        var (status, body) = await Approve(requestId, node);

        Assert.Equal(422, status);
        Assert.Equal("Approval already given", body.GetProperty("detail").GetString());
    }
}
