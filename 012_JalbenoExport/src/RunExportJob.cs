/*
 * Command-line job with one required string argument, 'e' or "export". Its value is handed to an
 * ExportTask, which is then run.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.Export.Properties;
using Jalbeno.Framework.CommandLineParser.Arguments;

namespace Jalbeno.Export
{
    public class RunExportJob : ExportJobBase
    {
        public RunExportJob(ILog log, ISettingsService settingsService) : base(log, settingsService) { }

        public override string Name
        {
            get { return Resources.RunExportJob_Name; }
        }

        public override string Description
        {
            get { return Resources.RunExportJob_Description; }
        }

        public override IEnumerable<Argument> GetArguments()
        {
            // Optional = false makes the parser demand -e/--export. DoExport still checks for the
            // argument before using it.
            yield return new ValueArgument<string>('e', "export", Resources.RunExportJob_ArgumentsDescription_Export) { Optional = false };
        }

        protected override void DoExport(IEnumerable<Argument> parsedArguments)
        {
            // The argument is found by short name. If it is absent, of another type or not parsed,
            // DoExport returns without exporting and without any message.
            var exportArg = parsedArguments.FirstOrDefault(a => a.ShortName == 'e') as ValueArgument<string>;
            if (exportArg == null || !exportArg.Parsed)
                return;

            var task = new ExportTask(exportArg.Value);
            task.Run();
        }
    }
}
