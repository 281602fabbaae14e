using System.Collections.Generic;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// Settings for the dialog that prepares the acts list export
    /// </summary>
    [SettingsInfo("ProductionActs", "Settings")]
    public class ProductionActsSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ProductionActsSettings()
        {
            // Starts empty so callers can add group flags without a null check; an empty list
            // selects no groups.
            SelectedGroups = new List<string>();
        }

        /// <summary>
        /// List of flag values of the groups that should be exported
        /// </summary>
        public List<string> SelectedGroups { get; set; }

        /// <summary>
        /// Means if the staff roles should be exported as well
        /// </summary>
        public bool ShowCast { get; set; }

        /// <summary>
        /// Means if the single steps of the roles should be exported as well
        /// </summary>
        public bool ShowRoleSteps { get; set; }
    }
}
