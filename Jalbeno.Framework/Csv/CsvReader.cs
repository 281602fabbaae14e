/*
 * Splits separated-value text from a TextReader into records of string values, wrapped as a header
 * or data record; ReadHeaderRecord also keeps its result in HeaderRecord. ReadValues scans one
 * character at a time and switches between plain text, where separators and line breaks end values
 * and records, and delimited text, which is kept verbatim until its closing delimiter. Disposing
 * disposes the wrapped reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jalbeno.Framework.Csv
{
    /// <summary>
    /// Reads separated values written as CsvWriter writes them: delimited values may hold
    /// separators and line breaks, a doubled delimiter inside them stands for one; blanks around
    /// a value outside the delimiters are dropped.
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly TextReader m_reader;

        public CsvReader(TextReader reader)
        {
            m_reader = reader ?? throw new ArgumentNullException(nameof(reader));
            // The defaults are comma and double quote; a null ValueDelimiter turns delimited
            // values off, because no character compares equal to null.
            ValueSeparator = ',';
            ValueDelimiter = '"';
        }

        public CsvReader(StreamReader reader) : this((TextReader)reader)
        {
        }

        public char ValueSeparator { get; set; }

        public char? ValueDelimiter { get; set; }

        public HeaderRecord HeaderRecord { get; private set; }

        public bool HasMoreRecords => m_reader.Peek() >= 0;

        public HeaderRecord ReadHeaderRecord()
        {
            var values = ReadValues();
            HeaderRecord = values == null ? null : new HeaderRecord(values);
            return HeaderRecord;
        }

        public DataRecord ReadDataRecord()
        {
            var values = ReadValues();
            return values == null ? null : new DataRecord(values);
        }

        private string[] ReadValues()
        {
            // Null signals the end of input; a blank line still yields one empty value.
            if (!HasMoreRecords) return null;
            var values = new List<string>();
            var value = new StringBuilder();
            var inDelimiters = false;
            // This is the length of the value text taken verbatim from a delimited part; -1 means
            // the whole value gets trimmed.
            var quotedEnd = -1;

            string Finish()
            {
                var text = value.ToString();
                value.Clear();
                // Only text after the delimited part is trimmed: a space, then "a ", then more
                // spaces before the separator give the value "a ".
                var result = quotedEnd < 0 ? text.Trim() : text.Substring(0, quotedEnd) + text.Substring(quotedEnd).Trim();
                quotedEnd = -1;
                return result;
            }

            while (true)
            {
                var c = m_reader.Read();
                if (inDelimiters)
                {
                    if (c < 0) break;
                    if (c == ValueDelimiter)
                    {
                        // A doubled delimiter stands for one delimiter character and keeps the
                        // value open.
                        if (m_reader.Peek() == ValueDelimiter) value.Append((char)m_reader.Read());
                        else
                        {
                            inDelimiters = false;
                            quotedEnd = value.Length;
                        }
                    }
                    else value.Append((char)c);
                    continue;
                }

                // Outside delimiters, \n, \r\n or a lone \r ends the record, whereas line breaks
                // inside delimiters stay in the value.
                if (c < 0 || c == '\n') break;
                if (c == '\r')
                {
                    if (m_reader.Peek() == '\n') m_reader.Read();
                    break;
                }

                if (c == ValueSeparator) values.Add(Finish());
                else if (c == ValueDelimiter && quotedEnd < 0 && value.ToString().Trim().Length == 0)
                {
                    // This point is reached only when a delimiter follows nothing but blanks and
                    // no delimited part has closed yet; those blanks are dropped, and a delimiter
                    // anywhere else stays as text.
                    value.Clear();
                    inDelimiters = true;
                }
                else value.Append((char)c);
            }

            // The last value is added even when empty, so a line ending in a separator gives a
            // trailing empty value.
            values.Add(Finish());
            return values.ToArray();
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }
}
