using System.Drawing;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>Base of the rule settings: the priority and colour of the warnings the rule gives (the colour stored as ARGB).</summary>
    public abstract class DutyRosterEntryValidationRuleConfigurationBase : IDutyRosterEntryValidationRuleConfiguration
    {
        [XmlIgnore]
        public abstract string ConfigurationInformation { get; }

        [XmlAttribute]
        public int Priority { get; set; } = 10;

        [XmlIgnore]
        public Color Color { get; set; } = Color.Empty;

        [XmlAttribute(nameof(Color))]
        public int ColorArgb { get => Color.ToArgb(); set => Color = value == 0 ? Color.Empty : Color.FromArgb(value); }
    }
}
