using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.FieldConverter
{
    /// <summary>
    /// A field token of a text template: "[name]", "[name:format]" or "[name§key_value§key_value]".
    /// The format after the first ':' is stored as property "format".
    /// </summary>
    public class Field
    {
        public Field(string name, IDictionary<string, string> properties, int start, int length)
        {
            Name = name;
            Properties = properties ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Start = start;
            Length = length;
        }

        public string Name { get; }

        /// <summary>Property names compare case-insensitively.</summary>
        public IDictionary<string, string> Properties { get; }

        /// <summary>Position of the opening bracket in the parsed text.</summary>
        public int Start { get; }

        /// <summary>Length of the token including both brackets.</summary>
        public int Length { get; }

        public override string ToString() => Name;
    }
}
