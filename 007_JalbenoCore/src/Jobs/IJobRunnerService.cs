/*
 * Runs jobs from a raw string array of arguments, such as command-line input.
 */
namespace Jalbeno.Core.Jobs
{
	public interface IJobRunnerService
	{
		void RunJobs(string[] arguments);
	}
}
