using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.CommandLineParser.Exceptions;

namespace Jalbeno.Framework.CommandLineParser
{
    /// <summary>
    /// Fills the registered arguments from a command line: "-x" (short name), "--name" or "/name" (long name or
    /// alias), values as the next token or "name=value". Mandatory arguments that are missing throw.
    /// </summary>
    public class CommandLineParser
    {
        public List<Argument> Arguments { get; } = new List<Argument>();
        public bool AcceptHyphen { get; set; } = true;
        public bool AcceptSlash { get; set; } = true;
        public bool AcceptEqualSignSyntaxForValueArguments { get; set; }
        /// <summary>"-abc" for the switches a, b and c.</summary>
        public bool AllowShortSwitchGrouping { get; set; } = true;
        public bool IgnoreCase { get; set; }
        public bool IgnoreUnknownArguments { get; set; }

        public void ParseCommandLine(string[] args)
        {
            // Reset first so that values from an earlier parse do not carry over.
            Arguments.ForEach(a => a.Reset());
            // A null array is parsed as empty; missing mandatory arguments then still throw.
            args ??= Array.Empty<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string token = args[i];
                bool isLong;
                string name;
                // "--" must be tested before "-". A lone "-" or "/" is not an option and counts as
                // an unexpected token.
                if (AcceptHyphen && token.StartsWith("--"))
                    (isLong, name) = (true, token.Substring(2));
                else if (AcceptHyphen && token.StartsWith("-") && token.Length > 1)
                    (isLong, name) = (false, token.Substring(1));
                else if (AcceptSlash && token.StartsWith("/") && token.Length > 1)
                    (isLong, name) = (true, token.Substring(1));
                else if (IgnoreUnknownArguments)
                    continue;
                else
                    throw new CommandLineException($"Unexpected token '{token}'.");

                string value = null;
                int equal = name.IndexOf('=');
                // equal > 0 keeps a leading '=' in the name. Only the first '=' splits, e.g.
                // "out=a=b" gives name out and value "a=b".
                if (AcceptEqualSignSyntaxForValueArguments && equal > 0)
                    (name, value) = (name.Substring(0, equal), name.Substring(equal + 1));

                var found = Find(name, isLong);
                // Grouping is tried only when the whole name is unknown. "-abc" becomes a, b and
                // c, each of which must exist and take no value; otherwise the token is unknown.
                if (found.Count == 0 && !isLong && AllowShortSwitchGrouping && name.Length > 1 && value == null)
                {
                    found = name.Select(c => Find(c.ToString(), false).FirstOrDefault()).ToList();
                    if (found.Any(a => a == null || a.TakesValue))
                        found = new List<Argument>();
                }
                if (found.Count == 0)
                {
                    if (IgnoreUnknownArguments)
                        continue;
                    throw new CommandLineException($"Unknown argument '{token}'.");
                }
                foreach (var argument in found)
                {
                    if (argument.TakesValue && value == null)
                    {
                        if (i + 1 >= args.Length)
                            throw new CommandLineException($"Argument '{argument}' needs a value.");
                        // The next token is taken as the value even if it looks like an option,
                        // e.g. "-n -5" gives n the value -5.
                        value = args[++i];
                    }
                    argument.Parse(value);
                }
            }
            // Only the first missing mandatory argument is reported.
            var missing = Arguments.FirstOrDefault(a => !a.Optional && !a.Parsed);
            if (missing != null)
                throw new CommandLineException($"Mandatory argument '{missing}' is missing.");
        }

        private List<Argument> Find(string name, bool isLong)
        {
            var comparison = IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Long names and aliases match in both forms, so "-name" matches too. A short name
            // matches only a one-character short form; ' ' means no short name.
            bool Matches(Argument a) =>
                string.Equals(a.LongName, name, comparison) || a.Aliases.Any(x => string.Equals(x, name, comparison))
                || (!isLong && name.Length == 1 && a.ShortName != ' ' && string.Equals(a.ShortName.ToString(), name, comparison));
            // Take(1): when several arguments match, the first one registered wins.
            return Arguments.Where(Matches).Take(1).ToList();
        }
    }
}
