using System.Net;
using System.Text;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>Issue 22, item 8: a file uploaded in chunks is stored whole.</summary>
[Collection(ServerFactory.Collection)]
public class AttachmentUploadRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task TheChunksOfAFileAreJoinedInTheStoredFile()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var basePath = Directory.CreateTempSubdirectory("jalbeno-attachments-").FullName;
        int ownerGroupId;
        using (var scope = factory.Services.CreateScope())
        {
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new AttachmentServiceSettings { BasePath = basePath });
            ownerGroupId = scope.ServiceProvider.GetRequiredService<JalbenoContext>().OwnerGroups.Single(g => g.Name == "server-Haus").OwnerGroupId;
        }
        string[] chunks = ["erster Teil, ", "zweiter Teil"];
        var guid = Guid.NewGuid().ToString();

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

        Assert.Equal(string.Concat(chunks), File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(basePath, "files")))));
        Directory.Delete(basePath, true);
    }
}
