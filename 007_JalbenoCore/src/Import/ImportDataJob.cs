/*
 * Base for command-line jobs that each start one data import. GetArguments declares a required
 * switch, named by the subclass with an optional alias, then an optional "importprofile" value
 * when SupportsProfiles is true, and always an optional "settings" value. Run finds that switch
 * among the parsed arguments and returns if it is absent. Otherwise it reads the profile and
 * settings values, if given, and calls RunImport, logging any failure instead of throwing. By
 * default RunImport passes the controller and settings file name to ImportUtilities.RunImport.
 */
using Common.Logging;
using Jalbeno.Core.Jobs;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.CommandLineParser.Arguments;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Import
{
    
    
    public abstract class ImportDataJob : IJob
    {
        private readonly ILog m_log;

        protected ImportDataJob(ILog log)
        {
            m_log = log;
        }

        protected abstract char ImportArgumentShortName { get; }

        [LocalizationRequired(false)]
        protected abstract string ImportArgumentLongName { get; }

        [LocalizationRequired]
        public abstract string Name { get; }

        [LocalizationRequired]
        public abstract string Description { get; }


        protected virtual bool SupportsProfiles => false;


        [LocalizationRequired(false)]
        protected abstract string ImportArgumentLongNameAlias { get; }

        public IEnumerable<Argument> GetArguments()
        {
            // The capacity of 3 matches the most arguments this method adds.
            var arguments = new List<Argument>(3);

            SwitchArgument argument = new SwitchArgument(ImportArgumentShortName, ImportArgumentLongName, false) {Optional = false};

            if (!String.IsNullOrEmpty(ImportArgumentLongNameAlias))
                argument.AddAlias(ImportArgumentLongNameAlias);

            arguments.Add(argument);

            if (SupportsProfiles)
            {
                // A space is used as "no short name"; Run treats a space short name the same way.
                var profileArgument = new ValueArgument<string>(' ', "importprofile") {Optional = true};

                arguments.Add(profileArgument);
            }

            var settingsFileNameArgument = new ValueArgument<string>(' ', "settings") {Optional = true};

            arguments.Add(settingsFileNameArgument);

            return arguments.ToArray();
        }

        protected abstract IDataImportController DataImportController { get; }

        public void Run(IEnumerable<Argument> parsedArguments)
        {
            SwitchArgument importArgument = null;
            // A space short name means the switch is matched by long name. If both names are
            // unusable, importArgument stays null and Run returns.
            if (ImportArgumentShortName != ' ')
            {
                importArgument = parsedArguments.FirstOrDefault(a => a.ShortName == ImportArgumentShortName) as SwitchArgument;
            }
            else if (!String.IsNullOrEmpty(ImportArgumentLongName))
            {
                importArgument = parsedArguments.FirstOrDefault(a => a.LongName == ImportArgumentLongName) as SwitchArgument;
            }

            // Nothing is imported unless the switch is present and was parsed.
            if (importArgument == null || !importArgument.Parsed)
                return;

            string profileName = null;
            // The pattern match yields null when the argument is missing, has another type or was
            // not parsed.
            if (parsedArguments.FirstOrDefault(a => a.LongName == "importprofile") is ValueArgument<string> profilenameArgument && profilenameArgument.Parsed)
            {
                profileName = profilenameArgument.Value;
            }
            string settingsFileName = null;
            if (parsedArguments.FirstOrDefault(a => a.LongName == "settings") is ValueArgument<string> settingsFileNameValueArgument && settingsFileNameValueArgument.Parsed)
            {
                settingsFileName = settingsFileNameValueArgument.Value;
            }
            try
            {
                RunImport(profileName, settingsFileName);
            }
            catch (Exception e)
            {
                // Exceptions from RunImport are logged and not rethrown. The argument lookups
                // above sit outside this try.
                m_log.Error(m => m("Import fehlgeschlagen."), e);
            }
        }

        /// <summary>
        /// The default ignores profileName; subclasses that set SupportsProfiles override this to
        /// use it.
        /// </summary>
        protected virtual void RunImport([CanBeNull] string profileName, [CanBeNull] string settingsFileName)
        {
            ImportUtilities.RunImport(DataImportController, settingsFileName, m_log);
        }
    }
}
