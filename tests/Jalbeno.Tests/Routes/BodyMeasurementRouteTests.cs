/*
 * Checks that the body measurement table of a person answers 403 to a user without rights on the
 * person's owner group and 200 to the admin once a permission on that group exists.
 */
using System.Net;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>A person's body measurement table through api/persons/body-measurements/table.</summary>
[Collection(ServerFactory.Collection)]
public class BodyMeasurementRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task TheTableNeedsReadPermissionOnThePersonsOwnerGroup()
    {
        var data = await factory.EnsureAbsenceDataAsync();
        int personId;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            var person = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            personId = person.PersonId;
            // A permission in the Gruppenergebnisse area on the requester's owner group is added
            // for the admin, without write rights, unless one is already there.
            const int area = (int)ts_DataPermission.ts_PermissionArea.Gruppenergebnisse;
            if (!ctx.Permissions.Any(p => p.UserId == data.AdminId && p.OwnerGroupId == person.OwnerGroupId && p.PermissionArea == area))
                ctx.Add(new Permission { UserId = data.AdminId, OwnerGroupId = person.OwnerGroupId, PermissionArea = area });
            ctx.SaveChanges();
            // Evicting the cache makes the admin's next request see the new row.
            UserPermissionsManager.RemoveFromCache(scope.ServiceProvider.GetRequiredService<LazyCache.IAppCache>(), data.AdminId);
        }
        var route = $"api/persons/body-measurements/table?personId={personId}";

        // The approver has no such permission, so the table is refused.
        var other = await RouteClient.SignIn(factory, ServerFactory.ApproverName);
        Assert.Equal(HttpStatusCode.Forbidden, (await other.GetAsync(route)).StatusCode);

        var admin = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        Assert.Equal(HttpStatusCode.OK, (await admin.GetAsync(route)).StatusCode);
    }
}
