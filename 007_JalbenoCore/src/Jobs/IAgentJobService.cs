/*
 * Contract for managing agent jobs: list job types and jobs, build new details from a type, then
 * save, run or delete jobs. Work on an existing job takes the IAgentJobInformation that
 * GetAgentJobs returns. It also reports whether the service is configured and whether the current
 * user manages jobs.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Jobs
{
	public interface IAgentJobService
	{
		void RunAgentJob(IAgentJobInformation agentAgentJobInformation, [CanBeNull] IDictionary<string, string> runSettings);
		IAgentJobType[] GetAgentJobTypes();
		IAgentJobDetails GetAgentJobDetails(IAgentJobInformation agentAgentJobInformation);
		void DeleteAgentJob(IAgentJobInformation agentJobInformation);
		bool IsConfigured { get; }
		IList<IAgentJobInformation> GetAgentJobs();
		IEnumerable<IAgentJobInformation> GetAgentJobs(string agentJobTypeId, IDictionary<string, string> settings);
		IAgentJobDetails CreateNewAgentJobDetails(IAgentJobType agentJobType);
		void SaveAgentJob(IAgentJobDetails agentAgentJobDetails);
		bool IsCurrentUserJobManager();
	}
}
