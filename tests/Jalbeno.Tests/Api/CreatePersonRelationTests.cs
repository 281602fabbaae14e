/*
 * Tests two things about person relations. First, it checks how a relation DTO is turned into a
 * relation, depending on whether the person is a company. Second, it checks how the by-person-id
 * route answers for two persons who point at each other. The theory calls CreatePersonRelation
 * directly. The fact seeds rows through a scoped context taken from the shared server factory,
 * then reads the route through a signed-in admin client.
 */
using System.Text.Json.Nodes;
using Jalbeno.ApiServer.Persons.PersonRelations;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Tests.Routes;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Api;

/// <summary>
/// A new relation is stored with the company as its parent: the person and child swap where the type points the other way.
/// Relations that form a cycle are mapped (api/persons/relations/by-person-id) without following it forever.
/// </summary>
[Collection(ServerFactory.Collection)]
public class CreatePersonRelationTests(ServerFactory factory)
{
    /// <summary>
    /// Each row gives the company flag, the relation type and whether the ids come back swapped.
    /// For example, a non-company with Employee yields PersonId 2 and ChildPersonId 1, while
    /// ContactPerson keeps 1 and 2.
    /// </summary>
    [Theory]
    [InlineData(false, PersonRelationType.Employee, true)]
    [InlineData(true, PersonRelationType.Employer, true)]
    [InlineData(false, PersonRelationType.Employer, false)]
    [InlineData(true, PersonRelationType.Employee, false)]
    [InlineData(false, PersonRelationType.ContactPerson, false)]
    public void ParentAndChildSwapWhereTheRelationTypePointsTheOtherWay(bool personIsCompany, PersonRelationType type, bool swapped)
    {
        var dto = new CreatePersonRelationDto { PersonId = 1, ChildPersonId = 2, TypeOfRelation = type, Sort = 3, FunctionName = "Agent" };

        var relation = dto.CreatePersonRelation(personIsCompany);

        Assert.Equal(swapped ? (2, 1) : (1, 2), (relation.PersonId, relation.ChildPersonId));
        // Type, sort and function name pass through unchanged whether or not the ids were swapped.
        Assert.Equal((type, 3, "Agent"), (relation.TypeOfRelation, relation.Sort, relation.FunctionName));
    }

    [Fact]
    public async Task TwoPersonsEachTheParentOfTheOtherAreMapped()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        // The six-character random suffix keeps key names and match codes distinct from rows left
        // by other runs against the same database.
        var tag = "server-kreis-" + Guid.NewGuid().ToString("N")[..6];
        Person anna, bert;
        using (var scope = factory.Services.CreateScope())
        {
            var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
            // The new persons borrow salutation and owner group from an existing seeded person so
            // that their foreign keys resolve.
            var rita = ctx.Persons.Single(p => p.KeyName == ServerFactory.RequesterName);
            Person NewPerson(string name) => new() { FirstName = name, LastName = tag, KeyName = $"{tag}-{name}", MatchCode = $"{tag}-{name}",
                CompanyName = "", SalutationId = rita.SalutationId, OwnerGroupId = rita.OwnerGroupId };
            (anna, bert) = (NewPerson("Anna"), NewPerson("Bert"));
            // Two ContactPerson relations in opposite directions make the cycle the route has to
            // answer despite.
            ctx.AddRange(new PersonRelation { Person = anna, ChildPerson = bert, TypeOfRelation = PersonRelationType.ContactPerson },
                new PersonRelation { Person = bert, ChildPerson = anna, TypeOfRelation = PersonRelationType.ContactPerson });
            await ctx.SaveChangesAsync();
        }

        // Following the cycle would never answer (the test server waits for the app even when the client cancels).
        var relations = JsonNode.Parse(await client.GetStringAsync($"api/persons/relations/by-person-id?personId={anna.PersonId}").WaitAsync(TimeSpan.FromSeconds(10)))!;
        // The answer must hold exactly two relations, and each must carry the second person's id
        // as personId.
        Assert.Equal([bert.PersonId, bert.PersonId], relations["personRelations"]!.AsArray().Select(r => (int)r!["personId"]!));
    }
}
