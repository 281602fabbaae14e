using Common.Logging;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.CommandLineParser;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.Jobs;

/// <summary>
/// Verantwortlich von der Übernahme der Kommandozeilenargumente 
/// und Bestimmung der Ausführungsreihenfolge der konfigurierten Jobs.
/// </summary>
[UsedImplicitly]
public class JobRunnerService : IJobRunnerService
{
    private readonly ILog m_log;
    private readonly IEnumerable<IJob> m_jobs;


    /// <summary>
    /// Erzeugt eine neue Instanz von <see cref="JobRunnerService"/>.
    /// </summary>
    /// <param name="log">A logging adapter.</param>
    /// <param name="jobs">An enumerable for instances that inherit from IJob.</param>
    public JobRunnerService(ILog log, IEnumerable<IJob> jobs)
    {
        m_log = log;

        // The jobs are copied once, so later changes to the source sequence do not affect the run.
        // The null check in RunJobs can therefore never succeed.
        m_jobs = jobs.ToList();
    }


    /// <summary>
    /// Führt die Jobs in der konfigurierten Reihenfolge aus.
    /// </summary>
    /// <param name="arguments">Die zu verarbeitenden Kommandozeilenargumente.</param>
    public void RunJobs(string[] arguments)
    {
        if (m_jobs == null)
        {
            return;
        }

        // One parser is shared by all jobs. Unknown arguments are ignored because each job sees
        // the full command line but registers only its own arguments.
        var parser = new Framework.CommandLineParser.CommandLineParser
        {
            AcceptHyphen = true,
            AcceptEqualSignSyntaxForValueArguments = true,
            AcceptSlash = true,
            AllowShortSwitchGrouping = false,
            IgnoreCase = true,
            IgnoreUnknownArguments = true
        };

        foreach (var job in m_jobs)
        {
            ParseArgumentsAndRunJob(arguments, parser, job);
        }
    }

    private void ParseArgumentsAndRunJob(string[] arguments, Framework.CommandLineParser.CommandLineParser parser, IJob job)
    {
        var toolOptionArguments = job.GetArguments().ToList();
        // This job's arguments are added before parsing, so the parser fills them from the command
        // line before Run receives them.
        parser.Arguments.AddRange(toolOptionArguments);

        try
        {
            parser.ParseCommandLine(arguments);
            job.Run(toolOptionArguments);
        }
        catch (Framework.CommandLineParser.Exceptions.CommandLineException e)
        {
            // A job whose arguments fail to parse is skipped and only traced, and the remaining
            // jobs still run. Exceptions thrown by Run itself are not caught and stop all later
            // jobs.
            m_log.Trace(m => m("ParseCommandLine failed."), e);
        }

        // Clearing is required so the next job's parse does not include this job's arguments. It
        // is skipped if Run throws.
        parser.Arguments.Clear();
    }
}
