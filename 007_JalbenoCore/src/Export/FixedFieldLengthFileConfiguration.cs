/*
 * Settings for a fixed-field-length file: the field configurations and the characters that end
 * each line.
 */
using System.Collections.Generic;

namespace Jalbeno.Core.Export
{
    public class FixedFieldLengthFileConfiguration
    {
        public FixedFieldLengthFileConfiguration()
        {
            // Defaults to a carriage return plus a line feed.
            NewLineTerminator = new[] { '\r', '\n' };
            FieldConfigurations = new List<FieldConfiguration>();
        }

        public char[] NewLineTerminator { get; set; }
        public List<FieldConfiguration> FieldConfigurations { get; set; }
    }
}
