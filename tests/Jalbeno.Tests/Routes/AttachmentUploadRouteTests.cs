using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>
/// A file uploaded in chunks is stored whole. A new file replaces an attachment's content;
/// a resource object's attachments are found by its own id; a measure participation's attachment is deleted by a user who
/// may write the person's contact data.
/// </summary>
[Collection(ServerFactory.Collection)]
public class AttachmentUploadRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task TheChunksOfAFileAreJoinedInTheStoredFile()
    {
        // The admin is used here, so the upload is not limited by any permission set up in this
        // test.
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        int ownerGroupId;
        using (var scope = factory.Services.CreateScope())
        {
            // The base path points to a fresh temp directory, so exactly one file can be expected
            // under "files" below.
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            ownerGroupId = scope.ServiceProvider.GetRequiredService<JalbenoContext>().OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId;
        }
        string[] chunks = ["erster Teil, ", "zweiter Teil"];
        // One guid ties both chunks to one upload. A fresh guid per run keeps its temporary file
        // apart from earlier runs.
        var guid = Guid.NewGuid().ToString();

        for (var i = 0; i < chunks.Length; i++)
        {
            // Only the bytes and chunkIndex differ between chunks. chunkIndex runs from 0 to
            // totalChunks - 1, here 0 and 1.
            using var form = new MultipartFormDataContent
            {
                { new ByteArrayContent(Encoding.UTF8.GetBytes(chunks[i])), "file", "teile.txt" },
                { new StringContent("teile.txt"), "fileName" }, { new StringContent(i.ToString()), "chunkIndex" },
                { new StringContent(chunks.Length.ToString()), "totalChunks" }, { new StringContent(guid), "guid" },
                { new StringContent(ownerGroupId.ToString()), "ownerGroupId" },
            };
            // Every chunk answers 204, including the last one that completes the file.
            Assert.Equal(HttpStatusCode.NoContent, (await client.PostAsync("api/activities/attachments/upload-chunk", form)).StatusCode);
        }

        // The one stored file must hold "erster Teil, zweiter Teil", the chunks joined in index
        // order. A second file, such as a chunk stored on its own, fails Assert.Single.
        Assert.Equal(string.Concat(chunks), File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(basePath, "files")))));
        // The joined chunks' temporary file, named by the guid alone, is deleted.
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), guid)));
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AShorterNewFileWithMetadataReplacesTheAttachmentsContent()
    {
        // The plain user gets the StaffAdmin role before signing in, so the measure-type routes
        // are called with that role.
        await factory.EnsureUserInRolesAsync("StaffAdmin");
        var client = await RouteClient.SignIn(factory, ServerFactory.UserName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        // The category and priority are created with the type, so its id is set by SaveChanges and
        // can be read after the scope ends.
        var measureType = new MeasureType { Name = "server-Schulung", MeasureTypeCategory = new() { Name = "server" }, MeasureTypePriority = new() { Name = "server" } };
        using (var scope = factory.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            ctx.Add(measureType);
            ctx.SaveChanges();
        }
        // The metadata names the attachment's owner by id, as in {"measureTypeId":42}. The same
        // text is sent again for the update.
        var metadata = $"{{\"measureTypeId\":{measureType.MeasureTypeId}}}";
        using var add = new MultipartFormDataContent
        {
            { new ByteArrayContent("alter, langer Inhalt"u8.ToArray()), "file", "plan.txt" }, { new StringContent(metadata), "metadata" },
            { new StringContent("plan.txt"), "fileName" },
        };
        var added = await client.PostAsync("api/measure-type/attachments/add-attachment-file-and-metadata", add);
        // The add answers JSON whose attachmentId is used by the update and the read.
        var id = (int)JsonNode.Parse(await added.Content.ReadAsStringAsync())!["attachmentId"]!;
        // The update uses other part names than the add (requestFile, requestMetadata) and takes
        // the attachment id from the query.
        using var update = new MultipartFormDataContent
        {
            { new ByteArrayContent("neu"u8.ToArray()), "requestFile", "plan.txt" }, { new StringContent(metadata), "requestMetadata" },
        };
        var updated = await client.PostAsync($"api/measure-type/attachments/update-attachment-file-and-metadata?AttachmentId={id}", update);
        Assert.Equal(HttpStatusCode.NoContent, updated.StatusCode);

        // The new content is 3 bytes against the old 20. Reading back exactly "neu" shows that no
        // tail of the old content is left.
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
            var resource = new Resource { Name = "server-Flügel", OwnerGroupId = ctx.OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId,
                ResourceType = new() { Name = "server", ResourceTypeCategory = new() { Name = "server" } } };
            // Two objects share one resource, and only "server-Flügel 2" is linked to the
            // attachment. Finding just that one shows the lookup goes by the object's id, not by
            // its resource.
            link = new ResourceObjectAttachment { ResourceObject = new() { Name = "server-Flügel 2", Resource = resource },
                Attachment = new() { AttachmentName = "Foto", OriginalFileName = "foto.jpg", StoredFileName = "foto.jpg" } };
            ctx.AddRange(new ResourceObject { Name = "server-Flügel 1", Resource = resource }, link);
            ctx.SaveChanges();
        }

        var response = await client.GetAsync($"api/resource-objects/attachments/get-attachments?AttachmentContainerId={link.ResourceObjectId}");
        // On failure the response body is shown as the message.
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        // Exactly one attachment is expected, the one linked here.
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
            var rita = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            // The admin gets write access to contact data in Rita's owner group, with the
            // Schreiben flag. The row is added only if none exists for that area, because the
            // collection's tests share one server and database.
            const int contactData = (int)ts_DataPermission.ts_PermissionArea.ContactData, write = (int)ContactDataPermission.Schreiben;
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == rita.OwnerGroupId && p.PermissionArea == contactData))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = rita.OwnerGroupId, PermissionArea = contactData, HasWritePermission = true, OptionsFlag = write });
            var person = new Person { FirstName = "Theo", LastName = "Teilnehmer", KeyName = "server-theo", MatchCode = "server-theo", CompanyName = "",
                SalutationId = rita.SalutationId, OwnerGroupId = rita.OwnerGroupId };
            // The new person's own permission entry also carries Schreiben for the group.
            person.PersonPermissions.Add(new() { OwnerGroupId = rita.OwnerGroupId, OptionsFlag = ContactDataPermission.Schreiben });
            participation = new MeasureParticipation { Person = person, Description = "", Location = "", AgreementText = "", Lecturer = "",
                MeasureType = new() { Name = "server-Kurs", MeasureTypeCategory = new() { Name = "server" }, MeasureTypePriority = new() { Name = "server" } } };
            ctx.Add(participation);
            ctx.SaveChanges();
            // The admin's cached permissions are dropped, so the next request reads the new row.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }
        using var add = new MultipartFormDataContent
        {
            { new ByteArrayContent("Zertifikat"u8.ToArray()), "file", "kurs.txt" },
            { new StringContent($"{{\"measureParticipationId\":{participation.MeasureParticipationId}}}"), "metadata" }, { new StringContent("kurs.txt"), "fileName" },
        };
        var added = await client.PostAsync("api/measure-participation/attachments/add-attachment-file-and-metadata", add);
        var id = (int)JsonNode.Parse(await added.Content.ReadAsStringAsync())!["attachmentId"]!;

        // The delete has no body and answers 204 when the contact-data write check passes.
        var deleted = await client.PostAsync($"api/measure-participation/attachments/delete-attachment?AttachmentId={id}", null);
        Assert.Equal(HttpStatusCode.NoContent, deleted.StatusCode);
        Directory.Delete(basePath, true);
    }
}
