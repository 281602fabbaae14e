using System;
using System.ComponentModel;
using System.Globalization;
using Jalbeno.Framework.CommandLineParser.Exceptions;

namespace Jalbeno.Framework.CommandLineParser.Arguments
{
    /// <summary>
    /// An argument with a value, converted to <typeparamref name="T"/> (invariant culture).
    /// </summary>
    public class ValueArgument<T> : Argument
    {
        public ValueArgument(char shortName, string longName)
            : base(shortName, longName)
        {
        }

        public ValueArgument(char shortName, string longName, string description)
            : base(shortName, longName, description)
        {
        }

        public T Value { get; private set; }
        public T DefaultValue { get; set; }

        internal override bool TakesValue => true;

        internal override void Parse(string value)
        {
            try
            {
                // Invariant culture, so "1.5" parses the same on every machine. Exception types
                // not in the filter pass through unwrapped.
                Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e is ArgumentException)
            {
                throw new CommandLineException($"Value '{value}' of argument '{this}' is not valid.", e);
            }
            // This is set only after a successful conversion, so a failed value leaves the
            // argument unparsed.
            Parsed = true;
        }

        internal override void Reset()
        {
            base.Reset();
            // A DefaultValue set after construction takes effect at the next Reset, which every
            // parse starts with.
            Value = DefaultValue;
        }
    }
}
