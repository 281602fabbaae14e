/*
 * Option classes for a fake authentication setup: an on switch, a default user name and a list of
 * user credentials.
 */
namespace FakeAuthentication;

public class FakeUser
{
    public string UserName { get; set; }
    public string Password { get; set; }
}

public class FakeAuthenticationOptions
{
    public bool Enabled { get; set; }
    public string DefaultUserName { get; set; }
    public IEnumerable<FakeUser> Users { get; set; }
}
