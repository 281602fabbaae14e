namespace Jalbeno.WCF.Common.Contracts.DataContracts;

/// <summary>
/// A person whose shifts are synchronised: the names, and the e-mail address of the calendar they go to (null when
/// none matched).
/// </summary>
public class Person
{
    public int PersonId { get; set; }
    public string FirstName { get; set; }
    public string FirstNameCode { get; set; }
    public string KeyName { get; set; }
    public string LastName { get; set; }
    public string EmailAddress { get; set; }
}
