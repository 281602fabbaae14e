/*
 * Holds a numeric value for a period, tied to a cost unit, an activity or neither, with an
 * optional bonus type and note; the activity constructor takes its period from the activity, and
 * the copy constructor copies every property.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport {
    public class CostUnitValue {
        public CostUnitValue(double value, Zeitraum period) {
            Value  = value;
            Period = period;
        }

        public CostUnitValue ([NotNull] ts_DataCostUnit costunit, double value, Zeitraum period,
            [CanBeNull] ts_DataBonus      bonusType) {
            CostUnit  = costunit;
            Value     = value;
            Period    = period;
            BonusType = bonusType;
        }

        public CostUnitValue ([NotNull] ts_DataActivity activity, double value) {
            Activity = activity;
            Value    = value;
            Period   = activity.Period;
        }

        public CostUnitValue ([NotNull] CostUnitValue other) {
            CostUnit  = other.CostUnit;
            Activity  = other.Activity;
            BonusType = other.BonusType;
            Value     = other.Value;
            Note      = other.Note;
            Period    = other.Period;
        }


        [CanBeNull] public ts_DataCostUnit? CostUnit { get; set; }

        /// <summary>
        /// Falls back to the activity's cost unit only when no cost unit is set directly, so a
        /// directly set cost unit wins even when an activity is present.
        /// </summary>
        [CanBeNull] public ts_DataCostUnit GetCostUnit ()
            => CostUnit == null && Activity != null ? Activity.CostUnit : CostUnit;

        public Zeitraum Period { get; }

        [CanBeNull] public ts_DataActivity? Activity { get; set; }

        [CanBeNull] public ts_DataBonus? BonusType { get; set; }

        public double Value { get; set; }

        [CanBeNull] public string Note { get; set; }

        /// <summary>
        /// Resets everything except Period, which has no setter and so keeps its constructed value.
        /// </summary>
        public void Clear () {
            CostUnit  = null;
            Activity  = null;
            BonusType = null;
            Value     = 0;
            Note      = null;
        }
    }
}
