/*
 * Settings for validation mails: whether to notify the next department and the creator, each with
 * its own subject and body.
 */
namespace Jalbeno.Core.Interfaces
{
	public interface IValidationSettings
	{
		bool NotifyNextDepartment { get; set; }
		string NotifyNextDepartmentSubject { get; set; }
		string NotifyNextDepartmentBody { get; set; }
		bool NotifyCreator { get; set; }
		string NotifyCreatorSubject { get; set; }
		string NotifyCreatorBody { get; set; }
	}
}
