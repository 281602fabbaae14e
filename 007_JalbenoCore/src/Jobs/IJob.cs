/*
 * A named job that declares its accepted arguments through GetArguments and receives them parsed
 * in Run.
 */
using System.Collections.Generic;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Core.Jobs
{
	public interface IJob
	{
		string Name { get; }
		string Description { get; }
		IEnumerable<Argument> GetArguments();
		void Run(IEnumerable<Argument> parsedArguments);
	}
}
