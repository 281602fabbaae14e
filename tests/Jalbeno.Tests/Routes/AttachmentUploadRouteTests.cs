/*
 * Exercises the attachment routes of several containers through HTTP clients signed in against the
 * shared test server. Each test seeds rows through JalbenoContext in its own DI scope. Where files
 * are written, it first points the global AttachmentServiceSettings.BasePath at a fresh temporary
 * folder. It then calls the routes and checks status codes, stored file contents or database rows.
 * Permission rows are written straight to the database, and the affected user's cached permissions
 * are evicted with UserPermissionsManager.RemoveFromCache so that the next request sees them. The
 * activity tests call AddActivity first, then Grant, then upload through PostActivityAttachment or
 * AddActivityAttachment.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>
/// A file uploaded in chunks is stored whole. A new file replaces an attachment's content;
/// a resource object's attachments are found by its own id; a measure participation's attachment is deleted by a user who
/// may write the person's contact data. An activity's or a travel step's attachments are read and changed only with the
/// rights on its owner group, and cancelling an upload deletes nothing but the temporary file that a guid names.
/// </summary>
[Collection(ServerFactory.Collection)]
public class AttachmentUploadRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task TheChunksOfAFileAreJoinedInTheStoredFile()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // A folder of its own for this test, so that the single-file check below sees only this
        // upload; it is deleted at the end, but only if every assertion before it passes.
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        int ownerGroupId;
        using (var scope = factory.Services.CreateScope())
        {
            // The setting has to be in place before the first chunk is posted, because the stored
            // file is looked for under basePath/files below.
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            // The test relies on a seeded owner group named "server-Haus"; Single throws if it is
            // missing or duplicated.
            ownerGroupId = scope.ServiceProvider.GetRequiredService<JalbenoContext>().OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId;
        }
        string[] chunks = ["erster Teil, ", "zweiter Teil"];
        // Every chunk carries the same guid, which is what ties the two parts to one upload.
        var guid = Guid.NewGuid().ToString();

        // The chunks go in order with chunkIndex 0 and 1 and totalChunks 2, and each post must
        // answer 204 No Content.
        for (var i = 0; i < chunks.Length; i++)
        {
            using var form = new MultipartFormDataContent
            {
                { new ByteArrayContent(Encoding.UTF8.GetBytes(chunks[i])), "file", "teile.txt" },
                { new StringContent("teile.txt"), "fileName" }, { new StringContent(i.ToString()), "chunkIndex" },
                { new StringContent(chunks.Length.ToString()), "totalChunks" }, { new StringContent(guid), "guid" },
                { new StringContent(ownerGroupId.ToString()), "ownerGroupId" },
            };
            Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsync("api/activities/attachments/upload-chunk", form)).StatusCode);
        }

        // Assert.Single demands exactly one file in the files folder, and its text must be "erster
        // Teil, zweiter Teil", the two chunks in index order.
        Assert.Equal(string.Concat(chunks), File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(basePath, "files")))));
        // The joined chunks' temporary file, named by the guid alone, is deleted.
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), guid)));
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AShorterNewFileWithMetadataReplacesTheAttachmentsContent()
    {
        // The test relies on the signed-in user holding the StaffAdmin role for the measure-type
        // attachment routes.
        await factory.EnsureUserInRolesAsync("StaffAdmin");
        var client = await RouteClient.SignIn(factory, ServerFactory.UserName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        // Built outside the scope so that the MeasureTypeId that SaveChanges fills in can still be
        // read when the metadata is built.
        var measureType = new MeasureType { Name = "server-Schulung", MeasureTypeCategory = new() { Name = "server" }, MeasureTypePriority = new() { Name = "server" } };
        using (var scope = factory.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            ctx.Add(measureType);
            ctx.SaveChanges();
        }
        // The doubled braces give JSON such as {"measureTypeId":7}, which is used for both the add
        // and the update.
        var metadata = $"{{\"measureTypeId\":{measureType.MeasureTypeId}}}";
        using var add = new MultipartFormDataContent
        {
            { new ByteArrayContent("alter, langer Inhalt"u8.ToArray()), "file", "plan.txt" }, { new StringContent(metadata), "metadata" },
            { new StringContent("plan.txt"), "fileName" },
        };
        var added = await client.PostAsync("api/measure-type/attachments/add-attachment-file-and-metadata", add);
        // The add route answers with a JSON body whose attachmentId is the id used by the update
        // and the download.
        var id = (int)JsonNode.Parse(await added.Content.ReadAsStringAsync())!["attachmentId"]!;
        // The update route reads its parts from the form names requestFile and requestMetadata,
        // not file and metadata as the add route does.
        using var update = new MultipartFormDataContent
        {
            { new ByteArrayContent("neu"u8.ToArray()), "requestFile", "plan.txt" }, { new StringContent(metadata), "requestMetadata" },
        };
        // The new content "neu" is 3 bytes against the old 20 bytes of "alter, langer Inhalt", so
        // the exact match below also shows that no tail of the old content remains.
        var updated = await client.PostAsync($"api/measure-type/attachments/update-attachment-file-and-metadata?AttachmentId={id}", update);
        Assert.Equal(HttpStatusCode.NoContent, updated.StatusCode);

        Assert.Equal("neu", await client.GetStringAsync($"api/measure-type/attachments/get-file?AttachmentId={id}"));
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AResourceObjectsAttachmentsAreFoundByItsId()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        ResourceObjectAttachment link;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // One resource with two objects: only the second object, "server-Flügel 2", gets the
            // attachment.
            var resource = new Resource { Name = "server-Flügel", OwnerGroupId = ctx.OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId,
                ResourceType = new() { Name = "server", ResourceTypeCategory = new() { Name = "server" } } };
            link = new ResourceObjectAttachment { ResourceObject = new() { Name = "server-Flügel 2", Resource = resource },
                Attachment = new() { AttachmentName = "Foto", OriginalFileName = "foto.jpg", StoredFileName = "foto.jpg" } };
            // The object without an attachment is saved too, so that the listing has to filter by
            // the object's id rather than by its resource.
            ctx.AddRange(new ResourceObject { Name = "server-Flügel 1", Resource = resource }, link);
            ctx.SaveChanges();
        }

        // AttachmentContainerId is the resource object's id, which EF filled into link when
        // SaveChanges ran.
        var response = await client.GetAsync($"api/resource-objects/attachments/get-attachments?AttachmentContainerId={link.ResourceObjectId}");
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        // Exactly one attachment is listed, and its attachmentId matches the linked one.
        Assert.Equal(link.AttachmentId, (int)Assert.Single(JsonNode.Parse(await response.Content.ReadAsStringAsync())!.AsArray())!["attachmentId"]!);
    }

    [Fact]
    public async Task AMeasureParticipationsAttachmentIsDeletedByAUserWhoMayWriteThePersonsContactData()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        MeasureParticipation participation;
        using (var scope = factory.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The new person is put in the requester's owner group and takes her salutation.
            var rita = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            // The permission area and the write option flag that the admin needs on that group.
            const int contactData = (int)ts_DataPermission.ts_PermissionArea.ContactData, write = (int)ContactDataPermission.Schreiben;
            // The row is added only if the admin has no contact-data permission on the group yet,
            // so that repeated runs against the shared database add no duplicate.
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == rita.OwnerGroupId && p.PermissionArea == contactData))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = rita.OwnerGroupId, PermissionArea = contactData, HasWritePermission = true, OptionsFlag = write });
            var person = new Person { FirstName = "Theo", LastName = "Teilnehmer", KeyName = "server-theo", MatchCode = "server-theo", CompanyName = "",
                SalutationId = rita.SalutationId, OwnerGroupId = rita.OwnerGroupId };
            // The person's own permission entry, with the write option, for the same owner group.
            person.PersonPermissions.Add(new() { OwnerGroupId = rita.OwnerGroupId, OptionsFlag = ContactDataPermission.Schreiben });
            participation = new MeasureParticipation { Person = person, Description = "", Location = "", AgreementText = "", Lecturer = "",
                MeasureType = new() { Name = "server-Kurs", MeasureTypeCategory = new() { Name = "server" }, MeasureTypePriority = new() { Name = "server" } } };
            ctx.Add(participation);
            ctx.SaveChanges();
            // The cache is evicted after the save so that the admin's next request loads the new
            // permission row.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }
        using var add = new MultipartFormDataContent
        {
            { new ByteArrayContent("Zertifikat"u8.ToArray()), "file", "kurs.txt" },
            { new StringContent($"{{\"measureParticipationId\":{participation.MeasureParticipationId}}}"), "metadata" }, { new StringContent("kurs.txt"), "fileName" },
        };
        var added = await client.PostAsync("api/measure-participation/attachments/add-attachment-file-and-metadata", add);
        var id = (int)JsonNode.Parse(await added.Content.ReadAsStringAsync())!["attachmentId"]!;

        // The delete route takes the id from the query string and is posted without a body.
        var deleted = await client.PostAsync($"api/measure-participation/attachments/delete-attachment?AttachmentId={id}", null);
        Assert.Equal(HttpStatusCode.NoContent, deleted.StatusCode);
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AnActivitysAttachmentIsReadButNeitherChangedNorDeletedByAUserWhoMayOnlyReadIt()
    {
        var (activityId, groupId, basePath) = await AddActivity();
        var admin = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // The admin gets write rights before the upload; the user gets read rights only after it,
        // so that the user never holds write rights.
        await Grant(ServerFactory.AdminName, ts_DataPermission.ts_PermissionArea.ActivityData, groupId, write: true);
        var id = await AddActivityAttachment(admin, activityId);
        var user = await RouteClient.SignIn(factory, ServerFactory.UserName);
        await Grant(ServerFactory.UserName, ts_DataPermission.ts_PermissionArea.ActivityData, groupId, write: false);

        // Reading works: the download returns the uploaded text "Probe".
        Assert.Equal("Probe", await user.GetStringAsync($"api/activities/attachments/get-file?AttachmentId={id}"));
        // Both changes, delete and metadata update, are refused with 403 for the read-only user.
        Assert.Equal(HttpStatusCode.Forbidden, (await user.PostAsync($"api/activities/attachments/delete-attachment?AttachmentId={id}", null)).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await user.PostAsJsonAsync($"api/activities/attachments/update-attachment-metadata?AttachmentId={id}",
            new { activityId, note = "geändert" })).StatusCode);
        // The admin's successful delete shows that the attachment still existed, so the refusals
        // above came from the rights and not from a missing row.
        Assert.Equal(HttpStatusCode.NoContent, (await admin.PostAsync($"api/activities/attachments/delete-attachment?AttachmentId={id}", null)).StatusCode);
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AUserWhoMayOnlyReadAnActivityAddsNoAttachmentToIt()
    {
        var (activityId, groupId, basePath) = await AddActivity();
        var user = await RouteClient.SignIn(factory, ServerFactory.UserName);
        await Grant(ServerFactory.UserName, ts_DataPermission.ts_PermissionArea.ActivityData, groupId, write: false);

        // The upload is refused, and the query below checks that no attachment row was created
        // anyway.
        Assert.Equal(HttpStatusCode.Forbidden, (await PostActivityAttachment(user, activityId)).StatusCode);
        using (var scope = factory.Services.CreateScope())
            Assert.False(scope.ServiceProvider.GetRequiredService<JalbenoContext>().ActivityAttachments.IgnoreQueryFilters().Any(a => a.ActivityId == activityId));
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task ATravelStepsAttachmentsAreNotListedToAUserWithoutRightsOnItsTravel()
    {
        await factory.EnsureUserAsync();
        var user = await RouteClient.SignIn(factory, ServerFactory.UserName);
        // A tag unique to this run: "server-att-" plus the first 6 hex digits of a new guid, such
        // as "server-att-3f9a1c".
        var tag = "server-att-" + Guid.NewGuid().ToString("N")[..6];
        TravelStep step;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var rita = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            // A new owner group on which the test grants the user no permission, so the user has
            // no rights on the travel.
            var group = new OwnerGroup { Name = tag, DefaultActivityStatusId = 1, DefaultPerformanceCastStatusId = 1 };
            var travel = new Travel { PersonId = rita.PersonId, OwnerGroup = group, Contract = new() { PersonId = rita.PersonId, ContractTypeId = 1,
                OwnerGroup = group, StartDate = new DateOnly(2025, 1, 1) } };
            // Step type and step status are named by the tag, which keeps them distinct from other
            // runs.
            step = new TravelStep { Travel = travel, Start = new DateOnly(2025, 5, 1), StepType = new() { Name = tag }, TravelStepStatus = new() { Name = tag } };
            // Only database rows are created here; no file is written, because the listing itself
            // is what is refused.
            step.TravelStepAttachments.Add(new() { Attachment = new() { AttachmentName = "Ticket", OriginalFileName = "ticket.pdf", StoredFileName = "ticket.pdf" } });
            ctx.Add(step);
            ctx.SaveChanges();
        }

        var response = await user.GetAsync($"api/travel-steps/attachments/get-attachments?AttachmentContainerId={step.TravelStepId}");
        // The listing is refused with 403 rather than returned empty.
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    [Fact]
    public async Task CancellingAnUploadKeepsATemporaryFileThatNoGuidNames()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // GetTempFileName creates an empty file with a generated name in the temp folder; that
        // name is not a guid.
        var file = Path.GetTempFileName();

        // The temp file's name is passed as the guid to both cancel routes; their responses are
        // not checked.
        await client.PostAsync($"api/measure-type/attachments/cancel?guid={Path.GetFileName(file)}", null);
        await client.PostAsync($"api/activities/attachments/cancel?guid={Path.GetFileName(file)}", null);

        // The file has survived both cancel calls.
        Assert.True(File.Exists(file));
        File.Delete(file);
    }

    /// <summary>
    /// An activity of a production in a new owner group, in a season that the administrator and the fake-login user may
    /// see, and a new attachment folder.
    /// </summary>
    private async Task<(int ActivityId, int OwnerGroupId, string BasePath)> AddActivity()
    {
        // Prepares the shared data and the fake-login user that the season permissions below are
        // written for.
        await factory.EnsureAbsenceDataAsync();
        await factory.EnsureUserAsync();
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        // The tag names every new row, so each call creates its own production, owner group,
        // genre, location and season.
        var tag = "server-att-" + Guid.NewGuid().ToString("N")[..6];
        // The activity's date and the season's only day, 1 June 2025.
        var day = new DateOnly(2025, 6, 1);
        using var scope = factory.Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        // The production gets a new owner group, so that only the permissions the test grants on
        // it apply.
        var production = new Production { Title = tag, OriginalTitle = tag, OwnerGroup = new() { Name = tag, DefaultActivityStatusId = 1, DefaultPerformanceCastStatusId = 1 },
            Genre = new Genre { Name = tag, MainGenre = new MainGenre { Name = tag } }, DailyScheduleRehearsalSection = new DailyScheduleSection { Name = tag } };
        // The activity runs 10:00–13:00 on that day, and its type is named "Probe".
        var activity = new Activity { Production = production, ActivityStatusId = 1, VariantId = 0, Date = day, Location = new Location { Name = tag, ShortName = tag },
            ActivityType = new ActivityType { Name = "Probe", ShortName = tag }, StartTime = day.ToDateTime(new TimeOnly(10, 0)), EndTime = day.ToDateTime(new TimeOnly(13, 0)) };
        ctx.Add(activity);
        var season = new Season { Name = tag, StartDate = day, EndDate = day };
        // Season permissions are given to both the admin and the user, so that either of them may
        // see the new season.
        var users = ctx.Users.Where(u => u.UserName == ServerFactory.AdminName || u.UserName == ServerFactory.UserName).Select(u => u.UserId).ToList();
        ctx.AddRange(users.Select(userId => new SeasonPermission { UserId = userId, Season = season }));
        await ctx.SaveChangesAsync();
        // The permission cache of both users is evicted once the rows are saved.
        users.ForEach(userId => UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), userId));
        // The ids are read after SaveChangesAsync, which filled them in, including the new group's
        // OwnerGroupId.
        return (activity.ActivityId, production.OwnerGroupId, basePath);
    }

    /// <summary>
    /// Adds a permission row without first looking for an existing one; the activity tests call it
    /// on a freshly created owner group.
    /// </summary>
    private async Task Grant(string userName, ts_DataPermission.ts_PermissionArea area, int ownerGroupId, bool write)
    {
        using var scope = factory.Services.CreateScope();
        var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
        var userId = ctx.Users.Single(u => u.UserName == userName).UserId;
        // Whether the user may only read or may also write is set by HasWritePermission; no
        // OptionsFlag is set.
        ctx.Add(new Permission { UserId = userId, OwnerGroupId = ownerGroupId, PermissionArea = (int)area, HasWritePermission = write });
        await ctx.SaveChangesAsync();
        UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), userId);
    }

    /// <summary>
    /// Returns the response without checking it, so that callers can expect 204 or 403.
    /// </summary>
    private static async Task<HttpResponseMessage> PostActivityAttachment(HttpClient client, int activityId)
    {
        using var add = new MultipartFormDataContent
        {
            { new ByteArrayContent("Probe"u8.ToArray()), "file", "probe.txt" }, { new StringContent($"{{\"activityId\":{activityId}}}"), "metadata" },
            { new StringContent("probe.txt"), "fileName" },
        };
        return await client.PostAsync("api/activities/attachments/add-attachment-file-and-metadata", add);
    }

    private async Task<int> AddActivityAttachment(HttpClient client, int activityId)
    {
        // The add route is expected to answer 204 with no body, so the new attachment's id is read
        // from the database instead.
        Assert.Equal(HttpStatusCode.NoContent, (await PostActivityAttachment(client, activityId)).StatusCode);
        using var scope = factory.Services.CreateScope();
        // Single expects exactly one attachment on the activity, which holds because every
        // activity comes from its own AddActivity call.
        return scope.ServiceProvider.GetRequiredService<JalbenoContext>().ActivityAttachments.IgnoreQueryFilters().Single(a => a.ActivityId == activityId).AttachmentId;
    }
}
