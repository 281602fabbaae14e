using Jalbeno.ApiServer.Persons.PersonRelations;
using Jalbeno.DataTypes.Enums;
using Xunit;

namespace Jalbeno.Tests.Api;

/// <summary>A new relation is stored with the company as its parent: the person and child swap where the type points the other way.</summary>
public class CreatePersonRelationTests
{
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
        Assert.Equal((type, 3, "Agent"), (relation.TypeOfRelation, relation.Sort, relation.FunctionName));
    }
}
