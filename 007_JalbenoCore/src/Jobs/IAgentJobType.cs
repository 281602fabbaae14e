/*
 * Describes one kind of agent job, identified by the JobTypeId that jobs also carry.
 */
namespace Jalbeno.Core.Jobs
{
	public interface IAgentJobType
	{
		string Description { get; }
		string JobSettingsTypeName { get; }
		string JobTypeId { get; }
		string Name { get; }
	}
}
