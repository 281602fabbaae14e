/*
 * Body for creating a test user; Name becomes the user name, first name and key name.
 */
namespace Jalbeno.Internal.Users;

public class CreateUser
{
	public string Name { get; set; }
	public bool WithPerson { get; set; }
	public bool WithContract { get; set; }
}
