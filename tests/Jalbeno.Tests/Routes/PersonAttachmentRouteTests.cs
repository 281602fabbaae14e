/*
 * Signs in as admin and points attachment storage at a new temp folder. It grants the admin write
 * permission on the persons area for the requester's owner group and creates an external service
 * user with a permission there. Two attachments for the requester's person are then uploaded,
 * listed, read and deleted through api/PersonAttachments. Before the last delete, the remaining
 * document is read through _api/v1 with an X-API-Key header of the form user:password. The second
 * test sends three bad keys, and each must be answered with 401.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Core.Security;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using UserType = Jalbeno.DataTypes.Enums.UserType;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>
/// A person's picture and a document uploaded, listed, read and deleted through api/PersonAttachments, and read
/// by an external caller with its API key through _api/v1/PersonAttachments. A refused API key answers 401 there.
/// </summary>
[Collection(ServerFactory.Collection)]
public class PersonAttachmentRouteTests(ServerFactory factory)
{
    /// <summary>
    /// The second test adds the suffix "-key" to this name, so the two tests work with separate
    /// users.
    /// </summary>
    private const string ApiUser = "server-api21";

    [Fact]
    public async Task APersonsPictureAndDocumentAreUploadedListedReadAndDeleted()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-person-attachments-").FullName;
        int personId, ownerId;
        // All seeding is done in one scope, which is disposed before any request is sent.
        using (var scope = factory.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var person = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            (personId, ownerId) = (person.PersonId, person.OwnerGroupId);
            var adminId = ctx.Users.Single(u => u.UserName == ServerFactory.AdminName).UserId;
            const int persons = (int)ts_DataPermission.ts_PermissionArea.Persons;
            // The existence check keeps repeated runs from adding a duplicate permission row.
            if (!ctx.Permissions.Any(p => p.UserId == adminId && p.OwnerGroupId == ownerId && p.PermissionArea == persons))
                ctx.Add(new Permission { UserId = adminId, OwnerGroupId = ownerId, PermissionArea = persons, HasWritePermission = true });
            if (!ctx.Users.Any(u => u.UserName == ApiUser))
            {
                var apiUser = NewApiUser(ApiUser);
                ctx.Add(apiUser);
                // This first save fills in apiUser.UserId, which the permission on the next line
                // needs.
                ctx.SaveChanges();
                // This permission is created without HasWritePermission.
                ctx.Add(new Permission { UserId = apiUser.UserId, OwnerGroupId = ownerId, PermissionArea = persons });
            }
            ctx.SaveChanges();
            // Removes the admin's entry from the app cache, so later requests do not work with a
            // permission set cached before this seeding.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), adminId);
        }

        // Every call must answer "success": true, and the JSON text is passed as the message so a
        // failure shows the server's answer.
        async Task<JsonNode> Post(string route, object body)
        {
            var response = await client.PostAsJsonAsync("api/PersonAttachments/" + route, body);
            var json = JsonNode.Parse(await response.Content.ReadAsStringAsync())!;
            Assert.True((bool)json["success"]!, json.ToJsonString());
            return json;
        }

        // Uploading takes two calls. AddPersonAttachment creates the record and answers its id,
        // and UpdatePersonAttachmentData then sends the content, which System.Text.Json serializes
        // from byte[] to base64.
        async Task<int> Upload(string fileName, string content)
        {
            var id = (int)(await Post("AddPersonAttachment", new { fileName, personId, ownerId }))["personAttachment"]!["personAttachmentId"]!;
            await Post("UpdatePersonAttachmentData", new { personAttachmentId = id, fileName, stream = Encoding.UTF8.GetBytes(content) });
            return id;
        }

        var picture = await Upload("bild.png", "kein echtes Bild");
        var document = await Upload("vertrag.txt", "Vertragstext");

        int[] Listed(JsonNode list) => list["personAttachments"]!.AsArray().Select(a => (int)a!["personAttachmentId"]!).ToArray();
        // Except only requires both new ids to be listed, so attachments left over from earlier
        // runs do not break the check.
        Assert.Empty(new[] { picture, document }.Except(Listed(await Post("GetPersonAttachments", new { personId }))));
        // Get answers the raw content, while GetPersonAttachmentData answers the content as
        // base64, which is decoded here.
        Assert.Equal("Vertragstext", await client.GetStringAsync($"api/PersonAttachments/Get?personAttachmentId={document}"));
        Assert.Equal("kein echtes Bild", Encoding.UTF8.GetString(Convert.FromBase64String(
            (string)(await Post("GetPersonAttachmentData", new { personAttachmentId = picture }))["stream"]!)));

        await Post("DeletePersonAttachment", new { personAttachmentId = picture });
        var listed = Listed(await Post("GetPersonAttachments", new { personId }));
        Assert.True(listed.Contains(document) && !listed.Contains(picture));
        // After the picture is deleted, exactly one file remains in the PersonAttachments
        // subfolder of the temp base path.
        Assert.Single(Directory.GetFiles(Path.Combine(basePath, "PersonAttachments")));
        // This client is not signed in and identifies itself only through the API key header.
        var external = factory.CreateClient();
        external.DefaultRequestHeaders.Add("X-API-Key", ApiUser + ":secret");
        Assert.Equal("Vertragstext", await external.GetStringAsync($"_api/v1/PersonAttachments/Get?personAttachmentId={document}"));
        // The document is deleted before the temp folder is removed.
        await Post("DeletePersonAttachment", new { personAttachmentId = document });
        Directory.Delete(basePath, true);
    }

    [Fact]
    public async Task AWrongPasswordAnUnknownUserAndANonExternalUsersNameAsApiKeyAnswer401()
    {
        // Makes sure the ordinary user exists, so its name with the right password is refused only
        // because the user is not external.
        await factory.EnsureUserAsync();
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The key user is added only once across runs, then saved.
            if (!ctx.Users.Any(u => u.UserName == ApiUser + "-key")) ctx.Add(NewApiUser(ApiUser + "-key"));
            ctx.SaveChanges();
        }

        // The wrong password throws in the sign-in; the other two are refused by the key's check.
        foreach (var key in new[] { ApiUser + "-key:wrong", "server-nobody:secret", ServerFactory.UserName + ":secret" })
        {
            var external = factory.CreateClient();
            external.DefaultRequestHeaders.Add("X-API-Key", key);
            // Each key gets a fresh client, so no header carries over from the previous key.
            Assert.Equal(HttpStatusCode.Unauthorized, (await external.GetAsync("_api/v1/PersonAttachments/Get?personAttachmentId=0")).StatusCode);
        }
    }

    /// <summary>
    /// Builds an external service user whose password is stored as a hash. The other text fields
    /// are empty strings, and both timestamps are set to the current local time.
    /// </summary>
    private static User NewApiUser(string name) => new() { UserName = name, UserType = UserType.ExternalServiceUser,
        PasswordHash = PasswordHash.CreateHash("secret"), TreePath = "", Note = "", ResetPasswordToken = "", Lc = DateTime.Now, Lm = DateTime.Now };
}
