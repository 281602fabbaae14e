using System.Collections.Generic;

namespace Jalbeno.Framework.CommandLineParser.Arguments
{
    /// <summary>
    /// A command line argument, named by a short name ('x' for -x, ' ' for none) and a long name (--name or /name).
    /// </summary>
    public abstract class Argument
    {
        protected Argument(char shortName, string longName, string description = null)
        {
            ShortName = shortName;
            LongName = longName;
            Description = description;
        }

        public char ShortName { get; }
        public string LongName { get; }
        public string Description { get; set; }
        public bool Optional { get; set; } = true;
        public bool Parsed { get; internal set; }
        public IList<string> Aliases { get; } = new List<string>();

        /// <summary>Whether the argument takes a value (the next token or name=value).</summary>
        internal abstract bool TakesValue { get; }

        public void AddAlias(string alias) => Aliases.Add(alias);

        internal abstract void Parse(string value);

        internal virtual void Reset() => Parsed = false;

        public override string ToString() => LongName ?? ShortName.ToString();
    }
}
