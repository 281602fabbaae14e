/*
 * XML-serializable settings for one exported field: which field it is, its caption and format, its
 * separators, fixed-length padding and string conversion. Its IDataClass members do no
 * persistence: Save and Delete report success, and IsNew and IsDirty are false.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Export
{
    [XmlRoot]
    public class FieldConfiguration : IDataClass
    {
        public FieldConfiguration()
        {
            Alignment = Alignment.Left;
            Conversion = StringConversion.None;
            PaddingCharacter = ' ';
        }
        [XmlAttribute]
        public string Caption { get; set; }
        [XmlAttribute]
        public string FieldId { get; set; }
        [XmlAttribute]
        public string Format { get; set; }
        /// <summary>
        /// Zero or less turns off fixed-length handling in FieldExportDataBuilder.
        /// </summary>
        [XmlAttribute]
        public int FixedLength { get; set; }

        /// <summary>
        /// Because of DefaultValue, XmlSerializer leaves the attribute out when it equals Left.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(typeof(Alignment), "Left")]
        public Alignment Alignment { get; set; }
        [XmlAttribute]
        public char PaddingCharacter { get; set; }

        /// <summary>
        /// The default '\0' keeps the current culture's separator. GroupSeparator works the same
        /// way.
        /// </summary>
        [XmlAttribute]
        public char DecimalSeparator { get; set; }
        [XmlAttribute]
        public char GroupSeparator { get; set; }

        [XmlAttribute]
        [DefaultValue(typeof(StringConversion), "None")]
        public StringConversion Conversion { get; set; }

        public bool Save(out string message)
        {
            message = string.Empty;
            return true;
        }

        [XmlIgnore]
        public bool IsNew
        {
            get { return false; }
        }

        [XmlIgnore]
        public bool IsDirty
        {
            get { return false; }
        }

        public bool Delete()
        {
            return true;
        }

        public void RejectChanges()
        {
        }
    }
}
