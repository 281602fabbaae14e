/*
 * Editable settings of an agent job; every member is settable except Id, and job and trigger
 * settings stay untyped objects.
 */
namespace Jalbeno.Core.Jobs
{
	public interface IAgentJobDetails
	{
		string Description { get; set; }
		int Id { get; }
		bool IsActive { get; set; }
		object JobSettings { get; set; }
		string JobTypeId { get; set; }
		string Name { get; set; }
		object TriggerSettings { get; set; }
	}
}
