/*
 * Checks person-attachment thumbnails against the started server. A helper points the attachment
 * folder at a new temp directory and adds a person in the requester's owner group. It gives the
 * admin write permission on persons in that group and returns a two-step upload function. The
 * first test marks an uploaded PNG as a public portrait and expects both thumbnail routes to
 * answer a 48x64 JPEG, while a text file gets 404 with a message. The second test replaces a
 * picture's data after a thumbnail was fetched and expects the next thumbnail to reflect the new
 * picture.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.Routes;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Server;

/// <summary>
/// A person's 120x160 portrait gets 48x64 JPEG thumbnails from both thumbnail routes (System.Drawing.Common
/// 6.0.0 over libgdiplus); a text attachment has no thumbnail. A replaced picture's thumbnail is made anew.
/// </summary>
[Collection(ServerFactory.Collection)]
public class PersonAttachmentThumbnailServerTests(ServerFactory factory)
{
    /// <summary>The admin, signed in with write permission on a new person; an upload of a file to that person; the files' folder.</summary>
    private async Task<(HttpClient client, int personId, int ownerId, Func<string, byte[], Task<int>> upload, string basePath)> PersonWithUpload(string keyName)
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // Each call creates its own temp folder, which the tests delete at their end.
        var basePath = Directory.CreateTempSubdirectory("jalbeno-thumbnails-").FullName;
        int personId, ownerId;
        using (var scope = factory.Services.CreateScope())
        {
            // The attachment folder is stored as a global setting, so it holds for the server from
            // this call on.
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var rita = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            // Salutation and owner group are copied from the requester's person, so the new person
            // sits in the group that the permission below covers.
            var person = new Person { FirstName = "Paula", LastName = "Porträt", KeyName = keyName, MatchCode = keyName,
                CompanyName = "", SalutationId = rita.SalutationId, OwnerGroupId = rita.OwnerGroupId };
            ctx.Add(person);
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            const int persons = (int)ts_DataPermission.ts_PermissionArea.Persons;
            // The permission is added only if missing, so repeated calls do not insert duplicates.
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == rita.OwnerGroupId && p.PermissionArea == persons))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = rita.OwnerGroupId, PermissionArea = persons, HasWritePermission = true });
            ctx.SaveChanges();
            (personId, ownerId) = (person.PersonId, person.OwnerGroupId);
            // The cached permissions are dropped so the next request reads the new write
            // permission.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }

        // AddPersonAttachment creates the record and returns its id, then
        // UpdatePersonAttachmentData sends the bytes, which System.Text.Json writes as Base64.
        async Task<int> Upload(string fileName, byte[] stream)
        {
            var added = await client.PostAsJsonAsync("api/PersonAttachments/AddPersonAttachment", new { fileName, personId, ownerId });
            var id = (int)JsonNode.Parse(await added.Content.ReadAsStringAsync())!["personAttachment"]!["personAttachmentId"]!;
            (await client.PostAsJsonAsync("api/PersonAttachments/UpdatePersonAttachmentData", new { personAttachmentId = id, fileName, stream })).EnsureSuccessStatusCode();
            return id;
        }
        return (client, personId, ownerId, Upload, basePath);
    }

    [Fact]
    public async Task APortraitsThumbnailsAre48x64JpegsAndATextHasNone()
    {
        var (client, personId, ownerId, Upload, basePath) = await PersonWithUpload("server-portrait");

        // A grey 120x160 PNG, made without System.Drawing so that the routes are the first to use it.
        var portrait = await Upload("portrait.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAHgAAACgCAAAAADiYvdMAAAAXElEQVR42u3NMQEAAAwCIKMb3RjbAQVIj0QsFovFYrFYLBaLxWKxWCwWi8VisVgsFovFYrFYLBaLxWKxWCwWi8VisVgsFovFYrFYLBaLxWKxWCwWi8VisVgs/hcPZgWCLOlY74gAAAAASUVORK5CYII="));
        (await client.PostAsJsonAsync("api/PersonAttachments/UpdatePersonAttachment", new { personAttachment = new { personAttachmentId = portrait,
            name = "portrait", ownerId, pictureUsage = (int)SpecialUsages.Portrait, publicPermission = (int)PublicPermission.Read } })).EnsureSuccessStatusCode();

        // Both routes are expected to give 48x64, which is the 120x160 source scaled by 0.4 with
        // its 3:4 ratio kept.
        foreach (var route in new[] { $"get-profile-picture?personId={personId}&thumbnailSize=64", $"get-thumbnail/{portrait}?size=48" })
        {
            var response = await client.GetAsync("api/PersonAttachments/" + route);
            // The response body is passed as the failure message, so a server error shows its
            // text.
            Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
            using var thumbnail = Image.FromStream(await response.Content.ReadAsStreamAsync());
            // Format, width and height are compared as one tuple, so a single failure shows all
            // three.
            Assert.Equal((ImageFormat.Jpeg.Guid, 48, 64), (thumbnail.RawFormat.Guid, thumbnail.Width, thumbnail.Height));
        }

        // The u8 literal gives the UTF-8 bytes directly.
        var text = await Upload("notiz.txt", "Notiz"u8.ToArray());
        var none = await client.GetAsync($"api/PersonAttachments/get-thumbnail/{text}?size=48");
        // The refusal is decided by the .txt extension and answers 404 with this exact text.
        Assert.Equal((HttpStatusCode.NotFound, "No Thumbnail can be created for .txt!"), (none.StatusCode, await none.Content.ReadAsStringAsync()));
        // The folder is deleted only if every assertion before it passed.
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AReplacedPicturesThumbnailShowsTheNewPicture()
    {
        var (client, _, _, Upload, basePath) = await PersonWithUpload("server-ersetzt");
        // The grey 120x160 PNG of the portrait above, then a grey 2x1 PNG in its place.
        var picture = await Upload("bild.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAHgAAACgCAAAAADiYvdMAAAAXElEQVR42u3NMQEAAAwCIKMb3RjbAQVIj0QsFovFYrFYLBaLxWKxWCwWi8VisVgsFovFYrFYLBaLxWKxWCwWi8VisVgsFovFYrFYLBaLxWKxWCwWi8VisVgs/hcPZgWCLOlY74gAAAAASUVORK5CYII="));
        (await client.GetAsync($"api/PersonAttachments/get-thumbnail/{picture}?size=48")).EnsureSuccessStatusCode();
        (await client.PostAsJsonAsync("api/PersonAttachments/UpdatePersonAttachmentData", new { personAttachmentId = picture, fileName = "bild.png",
            stream = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAAAAADRSSBWAAAAC0lEQVR4nGNoaAAAAYMBARg1IhUAAAAASUVORK5CYII=") })).EnsureSuccessStatusCode();

        using var thumbnail = Image.FromStream(await client.GetStreamAsync($"api/PersonAttachments/get-thumbnail/{picture}?size=48"));
        // The expected 2x1 differs from the 48x64 that the first data gives, so a reused thumbnail
        // fails here.
        Assert.Equal((2, 1), (thumbnail.Width, thumbnail.Height));
        Directory.Delete(basePath, true);
    }
}
