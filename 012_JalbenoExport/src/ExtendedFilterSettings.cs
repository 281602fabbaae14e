using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Export
{
    /// <summary>
    /// Settings class for loading existing or having extended export data settings of the plan export row.
    /// </summary>
    [XmlRoot("ExtendedFilterSettings")]
    public class ExtendedFilterSettings
    {
        /// <summary>
        /// Only EvaluateActivityNotInPress starts as true; the other Evaluate flags start false,
        /// even where their comments call for a true default.
        /// </summary>
        public ExtendedFilterSettings()
        {
            EvaluateActivityNotInPress = true;
        }

        #region SettingsOnOff

        /// <summary>
        /// The allowed stages to export
        /// </summary>
        [CanBeNull]
        [XmlArray]
        public List<string> Stages { get; set; }

        /// <summary>
        /// True if filter settings about import are enabled and false if filter settings about import are ignored.
        /// </summary>
        public bool UseStagesFilter { get; set; }

        #endregion

        #region SettingsOnOff

        /// <summary>
        /// The allowed activity role types to export
        /// </summary>
        [CanBeNull]
        [XmlArray]
        public List<string> ActivityCategories { get; set; }


        /// <summary>
        /// True if filter settings about import are enabled and false if filter settings about import are ignored.
        /// </summary>
        public bool UseActivityCategoriesFilter { get; set; }

        #endregion

        #region SettingsOnOff
        /// <summary>
        /// The allowed activity roles to export (by name)
        /// </summary>
        [CanBeNull]
        [XmlArray]
        public List<string> ActivityStatusNames { get; set; }

        /// <summary>
        /// True if filter settings about import are enabled and false if filter settings about import are ignored.
        /// </summary>
        public bool UseActivityStatusFilter { get; set; }

        #endregion

        #region SettingsOnOff

        /// <summary>
        /// The allowed owner groups to export
        /// </summary>
        [CanBeNull]
        [XmlArray]
        public List<int> OwnerGroups { get; set; }

        /// <summary>
        /// True if filter settings about import are enabled and false if filter settings about import are ignored.
        /// </summary>
        public bool UseOwnerGroupsFilter { get; set; }

        #endregion

        #region Evaluate settings
        /// <summary>
        /// True if evaluate production for production that should be published in web, false otherwise.
        /// Default value should be <code>true</code>, because otherwise all activities are shown.
        /// </summary>
        public bool EvaluateProductionPublishInWeb { get; set; }

        /// <summary>
        /// True if the cast should be evaluated for basic cast and switched off cast data is skipped and not exported, false otherwise.
        /// Default value should be <code>true</code>, because otherwise all underlying basic cast of productions are exported.
        /// </summary>
        public bool EvaluateProductionPublishCast { get; set; }

        /// <summary>
        /// True if evaluate activity for activities that should be published in web, false otherwise.
        /// Default value should be <code>true</code>, because otherwise all activities are shown.
        /// </summary>
        public bool EvaluateActivityPublishInWeb { get; set; }

        /// <summary>
        /// True if evaluate activity for activities that should be published in sale, false otherwise.
        /// </summary>
        public bool EvaluateActivityPublishInSale { get; set; }

        /// <summary>
        /// True if evaluate activity for activities that should not be published in press information version, false otherwise.
        /// Default value should be <code>true</code>, because otherwise all activities are shown.
        /// </summary>
        public bool EvaluateActivityNotInPress { get; set; }
        #endregion

        /// <summary>
        /// Allowed understudy position to export
        /// Only understudies within this position range will be included in the result
        /// </summary>
        public int? UpToUnderstudyPosition { get; set; }

        /// <summary>
        /// True if filter by role owner group is enabled, false otherwise.
        /// </summary>
        public bool UseRoleOwnerGroupsFilter { get; set; }

        /// <summary>
        /// Allowed role owner groups to export
        /// </summary>
        [CanBeNull]
        [XmlArray]
        public List<int> RoleOwnerGroups { get; set; }
    }
}
