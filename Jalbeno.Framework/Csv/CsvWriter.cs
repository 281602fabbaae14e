/*
 * Writes records of separated text to a TextWriter, either the one given or a StreamWriter built
 * over a stream. WriteRecord puts the separator between values, turns null values into empty
 * strings, passes each value through FormatValue and ends the record with NewLine. FormatValue
 * decides whether to wrap a value in delimiters, or throws when a value needs them but none is
 * set. Configure copies the settings from a CsvConfiguration. Dispose flushes and disposes the
 * underlying writer once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jalbeno.Framework.Csv
{
    /// <summary>
    /// Writes records as separated values. A value is put between delimiters when ForceDelimit is
    /// set or when it holds the separator, the delimiter, a line break or leading/trailing blanks;
    /// a delimiter inside a delimited value is doubled.
    /// </summary>
    public class CsvWriter : IDisposable
    {
        private readonly TextWriter m_writer;
        /// <summary>
        /// Set on the first Dispose, so a later Close or Dispose does not flush or dispose the
        /// writer again.
        /// </summary>
        private bool m_disposed;

        public CsvWriter(TextWriter writer)
        {
            m_writer = writer ?? throw new ArgumentNullException(nameof(writer));
            ValueSeparator = ',';
            ValueDelimiter = '"';
            NewLine = "\r\n";
        }

        /// <summary>
        /// The StreamWriter made here is disposed with this instance.
        /// </summary>
        public CsvWriter(Stream stream, Encoding encoding) : this(new StreamWriter(stream, encoding))
        {
        }

        public char ValueSeparator { get; set; }

        /// <summary>null: values are written without delimiters.</summary>
        public char? ValueDelimiter { get; set; }

        public bool ForceDelimit { get; set; }

        public string NewLine { get; set; }

        /// <summary>
        /// Without a delimiter, a value that needs one is written as it is instead of throwing.
        /// </summary>
        public bool SuppressValueRequiresDelimitingException { get; set; }

        public void Configure(CsvConfiguration configuration)
        {
            if (configuration == null) return;
            ValueSeparator = configuration.ValueSeparator;
            // A '\0' delimiter in the configuration means none.
            ValueDelimiter = configuration.ValueDelimiter == '\0' ? null : configuration.ValueDelimiter;
            // Without a delimiter, ForceDelimit is cleared and the exception is suppressed, so
            // values that need delimiting are written as they are.
            ForceDelimit = configuration.ForceDelimit && ValueDelimiter.HasValue;
            SuppressValueRequiresDelimitingException = !ValueDelimiter.HasValue;
        }

        public void WriteRecord(params string[] values)
        {
            // The cast selects the IEnumerable overload instead of calling this one again.
            WriteRecord((IEnumerable<string>)values);
        }

        public void WriteRecord(IEnumerable<string> values)
        {
            if (values == null) throw new ArgumentNullException(nameof(values));
            var first = true;
            foreach (var value in values)
            {
                // The separator goes before every value except the first; an empty sequence writes
                // only NewLine.
                if (!first) m_writer.Write(ValueSeparator);
                first = false;
                m_writer.Write(FormatValue(value ?? string.Empty));
            }
            m_writer.Write(NewLine);
        }

        private string FormatValue(string value)
        {
            var needsDelimiter = value.IndexOf(ValueSeparator) >= 0 || value.IndexOf('\r') >= 0 || value.IndexOf('\n') >= 0
                                 || (ValueDelimiter.HasValue && value.IndexOf(ValueDelimiter.Value) >= 0)
                                 || (value.Length > 0 && (char.IsWhiteSpace(value[0]) || char.IsWhiteSpace(value[value.Length - 1])));
            if (!ValueDelimiter.HasValue)
            {
                if (needsDelimiter && !SuppressValueRequiresDelimitingException)
                    throw new InvalidOperationException($"The value '{value}' requires delimiting, but no value delimiter is set.");
                return value;
            }

            // With ForceDelimit every value is wrapped, so an empty value becomes two delimiters.
            if (!needsDelimiter && !ForceDelimit) return value;
            var delimiter = ValueDelimiter.Value.ToString();
            return delimiter + value.Replace(delimiter, delimiter + delimiter) + delimiter;
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            // Flushing first writes out any buffered text before the writer is disposed.
            m_writer.Flush();
            m_writer.Dispose();
        }
    }
}
