using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.PlanGenerator
{
    /// <summary>
    /// Diese Klasse fasst alle von PlanGenerator vorgegebenen Einstellungen zusammen.
    /// </summary>
    public class PlanGenerationSettings
    {
        /// <summary>
        /// Gibt das zu erzeugende Layout an.
        /// </summary>
        public ts_DataActivityBasedPlanBase Plan { get; set; }

        /// <summary>
        /// Gibt an, ob der Plan eine Produktion darstellt.
        /// </summary>
        public bool ByProduction { get; set; }

        /// <summary>
        /// Produktion, zu der der Plan gehört.
        /// </summary>
        public ts_DataProduction Production { get; set; }

        /// <summary>
        /// Built lazily once; later changes to Production are not reflected. Requires Production to
        /// be non-null on first access.
        /// </summary>
        public HashSet<int> ProductionsToCheck
        {
            get
            {
                if (m_productionsToCheck == null)
                {
                    // In der Produktion kann der Produktionsplan mit den Schauspielern der Teilproduktion(en) gefüllt werden
                    m_productionsToCheck = Production.ProductionParts.SelectMany(pp => new[] {pp.ChildProductionId, pp.ParentProductionId}).Distinct().ToHashSet();
                }

                return m_productionsToCheck;
            }
        }

        /// <summary>
        /// Cached case-insensitively on first access, so Contains(path) ignores case as well;
        /// requires Plan to be set then.
        /// </summary>
        public HashSet<string> HashedPerformanceFontFields => m_hashedPerformanceFontFields ?? (m_hashedPerformanceFontFields = Plan.PlanSettings.TitleFontFields.ToHashSet(StringComparer.OrdinalIgnoreCase));

        /// <summary>
        /// Änderungen berücksichtigen ab Datum.
        /// </summary>
        public DateTime? ChangesSinceDate { get; set; }

        private HashSet<int> m_productionsToCheck;

        private HashSet<string> m_hashedPerformanceFontFields;
    }
}
