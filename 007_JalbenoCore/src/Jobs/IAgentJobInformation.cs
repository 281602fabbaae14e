/*
 * Read-only summary of an agent job, identified by Id and JobTypeId.
 */
namespace Jalbeno.Core.Jobs
{
	public interface IAgentJobInformation
	{
		string Description { get; }
		int Id { get; }
		bool IsActive { get; }
		string JobTypeId { get; }
		string Name { get; }
	}
}
