/*
 * Holds on/off flags for the sections of the production costs details, with performance fees as
 * the fallback section: a new filter shows only performance fees, with ShowGuestNN on.
 */
namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// Filter settings to specify what should be shown in the production costs details modal
    /// </summary>
    public class ProductionCostFilter
    {
        private bool m_showPerfFees;

        public ProductionCostFilter()
        {
            // ShowGuestNN starts on, while every other flag starts off.
            ShowGuestNN = true;
        }

        public bool ShowPerformanceFees
        {
            get
            {
                // If all five other flags are false, this returns true even after being set to
                // false. Once any other flag is true, only the stored value decides.
                return (!ShowProductionFees 
                    && !ShowPerformanceCosts
                    && !ShowProductionCosts
                    && !ShowPerformanceIncomes
                    && !ShowProductionincomes) || m_showPerfFees;
            } 
            set
            {
                m_showPerfFees = value;
            }
        }

        public bool ShowProductionFees { get; set; }

        public bool ShowPerformanceCosts { get; set; }
        public bool ShowProductionCosts { get; set; }

        public bool ShowPerformanceIncomes { get; set; }
        public bool ShowProductionincomes { get; set; }

        public bool ShowGuestNN { get; set; }
    }
}
