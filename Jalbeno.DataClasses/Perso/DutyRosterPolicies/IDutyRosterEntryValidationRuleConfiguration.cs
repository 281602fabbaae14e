using System.Drawing;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>The stored settings of a roster rule in a parameter set's policies.</summary>
    public interface IDutyRosterEntryValidationRuleConfiguration
    {
        /// <summary>A short text of what the settings check.</summary>
        string ConfigurationInformation { get; }
        int Priority { get; }
        Color Color { get; }
    }
}
