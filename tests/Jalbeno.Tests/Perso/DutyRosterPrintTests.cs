using Jalbeno.Perso.Print;
using Xunit;

namespace Jalbeno.Tests.Perso;

/// <summary>The duty roster print needs at least one department: without, it is refused and no document is built.</summary>
public class DutyRosterPrintTests
{
    [Fact]
    public void ARosterWithoutDepartmentsIsRefusedAndBuildsNoDocument()
    {
        var configuration = new RosterDocumentBuilderConfiguration(new DateTime(2024, 3, 1)) { Departments = [] };

        var result = DutyRosterDocumentBuilder.ValidateConfiguration(configuration);

        Assert.False(result.IsValid);
        Assert.NotEmpty(Assert.Single(result.ValidationErrors));
        Assert.Null(new DutyRosterDocumentBuilder(null).CreateDocument(configuration));
    }
}
