using System.Collections.Generic;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Converter der niemals etwas ausgibt, völlig unabhängig der angegebenen Parameter.
    /// </summary>
    public class EmptyConverter : ConverterBase<int>
    {
        /// <summary>
        /// Text returned for every field this converter answers.
        /// </summary>
        private readonly string m_insteadOutput;
        private readonly string m_fieldNamePrefix;
        /// <summary>
        /// Null unless the converter-based constructor was used. When set, only the field names of
        /// that converter get an answer.
        /// </summary>
        private readonly IConverter m_converter;
        private readonly Dictionary<string, string> m_fieldNames;

        /// <summary>
        /// The default output is string.Empty, so every field resolves to empty text.
        /// </summary>
        public EmptyConverter() : this(string.Empty)
        {
        }

        /// <summary>
        /// Konstruktor, der eine sonstige Ausgabe zulässt statt nichts auszugeben
        /// </summary>
        /// <param name="insteadOutput"></param>
        public EmptyConverter(string insteadOutput) : this(insteadOutput, string.Empty)
        {
        }

        /// <summary>
        /// Überschreibung mit FeldnameanfangStammdaten.
        /// </summary>
        /// <param name="insteadOutput"></param>
        /// <param name="fieldNamePrefix"></param>
        public EmptyConverter(string insteadOutput, string fieldNamePrefix) : base(new int[1])
        {
            // m_converter and m_fieldNames stay null here, so InternalGetValue takes the fallback
            // path.
            m_insteadOutput = insteadOutput;
            m_fieldNamePrefix = fieldNamePrefix;
        }

        /// <summary>
        /// EmptyConverter, der Feldnamen eines Bestehenden Converters nutzt statt nur nichts zu tun.
        /// LeerConverter hält hier keine Fibel-Felder vor, wenn nicht der Converter angegeben wird!
        /// </summary>
        /// <param name="insteadOutput"></param>
        /// <param name="converter"></param>
        /// <param name="fieldNamePrefix"></param>
        public EmptyConverter(string insteadOutput,
            IConverter converter, string fieldNamePrefix) : base(new int[1])
        {
            // converter must not be null. Its GetFieldNamesAndDescriptions result must actually be
            // a Dictionary<string, string>, or the cast throws.
            m_insteadOutput = insteadOutput;
            m_converter = converter;
            m_fieldNames = (Dictionary<string, string>)m_converter.GetFieldNamesAndDescriptions();
            m_fieldNamePrefix = fieldNamePrefix;
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => m_fieldNamePrefix;

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => new Dictionary<string, IConverterField>();

        /// <summary>
        /// Custom results for each field name. If result cannot be found a fallback or final empty string will be used.
        /// </summary>
        public Dictionary<string, string> CutstomFieldResults { get; set; }

        /// <summary>
        /// data is never read. The one-element array passed to the base class only gives the
        /// converter a single entry to work on.
        /// </summary>
        protected override bool InternalGetValue(int data, string fieldName, out string fieldValue, string pattern, object parameters)
        {
            if (m_converter != null)
            {
                // The lookup uses that dictionary's own comparer. Names the wrapped converter does
                // not know return false, so other converters can still handle them.
                if (m_fieldNames.ContainsKey(fieldName))
                {
                    fieldValue = m_insteadOutput;
                    return true;
                }

                fieldValue = null;
                return false;
            }

            // CutstomFieldResults is checked only when no converter was given. When it is, a
            // custom result overrides m_insteadOutput for that field name.
            if (CutstomFieldResults != null && CutstomFieldResults.TryGetValue(fieldName, out fieldValue))
            {
                return true;
            }

            // Every other field name succeeds, so this converter claims any field it is asked
            // about.
            fieldValue = m_insteadOutput;
            return true;
        }
    }
}
