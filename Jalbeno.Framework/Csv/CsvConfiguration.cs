using System;

namespace Jalbeno.Framework.Csv
{
    /// <summary>
    /// Stored CSV options of a user-configured export (XML-serialised with its settings).
    /// </summary>
    [Serializable]
    public class CsvConfiguration
    {
        public CsvConfiguration()
        {
            ValueSeparator = ';';
            ValueDelimiter = '"';
            WriteHeader = true;
        }

        public char ValueSeparator { get; set; }

        /// <summary>'\0' means values are never delimited.</summary>
        public char ValueDelimiter { get; set; }

        public bool ForceDelimit { get; set; }

        public bool WriteHeader { get; set; }
    }
}
