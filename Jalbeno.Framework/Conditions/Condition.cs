using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// The base of the serializable display conditions of plan content: where ObjectRuleFunc matches an object, the
    /// content is hidden or takes the colours (those marked Use...) and the font parts set here. Colours are stored
    /// as ARGB values.
    /// </summary>
    [Serializable]
    public abstract class Condition : ICondition
    {
        [XmlIgnore]
        public abstract Func<object, bool> ObjectRuleFunc { get; }

        public ConditionRule Rule { get; set; }

        IConditionRule ICondition.Rule => Rule;

        public bool Hide { get; set; }

        public string AlternateText { get; set; }

        public bool UseBackColor { get; set; }

        [XmlIgnore]
        public Color BackColor { get; set; }

        [XmlElement("BackColor")]
        public int BackColorArgb
        {
            get => BackColor.ToArgb();
            set => BackColor = Color.FromArgb(value);
        }

        public bool UseForeColor { get; set; }

        [XmlIgnore]
        public Color ForeColor { get; set; }

        [XmlElement("ForeColor")]
        public int ForeColorArgb
        {
            get => ForeColor.ToArgb();
            set => ForeColor = Color.FromArgb(value);
        }

        public FontInfo Font { get; set; }
    }
}
