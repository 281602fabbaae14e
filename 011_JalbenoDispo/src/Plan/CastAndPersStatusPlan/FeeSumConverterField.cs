/*
 * Produces a text value for a cast-and-status plan from the fees of each entry in the data's
 * ActivityCastData. When the settings object is a FeeSumConverterFieldSettings, it can supply a
 * set of cost types to filter by and a flag that switches from summing fees to counting entries.
 * The settings class keeps its inner settings in the base Settings property and exposes them typed
 * through XmlSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Plan.CastAndPersStatusPlan
{
    public class FeeSumConverterField : ConverterFieldBase<CastAndPersStatusData>
    {
        public FeeSumConverterField()
        {
            Name = "Fees";
            Description = Resources.FeeSumConverterField_FeesCosts;
        }

        /// <inheritdoc />
        public override string Name { get; }

        /// <inheritdoc />
        public override Type SettingsType => typeof(FeeSumConverterFieldSettings);

        /// <inheritdoc />
        public override Type WordSettingsType => SettingsType;

        /// <inheritdoc />
        public override string GetValue(CastAndPersStatusData data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // A null filter means all cost types. It stays null when no cost types are listed or
            // the parameter is of another type, and in the second case countItems also stays
            // false, so the sum is produced.
            HashSet<Jalbeno.DataClasses.Personal.MaturityCostType> filter = null;
            var countItems = false;
            if (parameter is FeeSumConverterFieldSettings settings)
            {
                if(settings.XmlSetting.MaturityCostTypes.Count > 0)
                {
                    filter = settings.XmlSetting.MaturityCostTypes.ToHashSet();
                }
                countItems = settings.XmlSetting.CountItems;
            }
            if (countItems)
            {
                int count;
                if (filter == null)
                {
                    // Counts entries, not fees: an entry adds one when it has at least one fee
                    // above zero. An entry with fees 0 and 12 counts once, and one with no fee
                    // list counts zero.
                    count = data.ActivityCastData.Sum(acd => (acd.Fees != null && acd.Fees.Any(f => f.Fee > 0)) ? 1 : 0);
                }
                else
                {
                    count = data.ActivityCastData.Sum(acd => (acd.Fees != null && acd.Fees.Any(f => f.Fee > 0 && filter.Contains(f.CostType))) ? 1 : 0);
                }
                return count.ToString("N0");
            }

            double? fees;
            if (filter == null)
            {
                // Unlike the count, the sum includes zero and negative fees, and an entry with a
                // null fee list adds nothing. Fees of 10 and 5 plus a null list give 15, written
                // as 15.00 with the current culture's separators.
                fees = data.ActivityCastData.Sum(acd => acd.Fees?.Sum(f => f.Fee));
            }
            else
            {
                fees = data.ActivityCastData.Sum(acd => acd.Fees?.Where(f => filter.Contains(f.CostType)).Sum(f => f.Fee));
            }

            if (fees.HasValue)
            {
                return fees.Value.ToString("N2");
            }

            return null;
        }

        /// <inheritdoc />
        public override string Description { get; }
    }

    public class FeeSumConverterFieldSettings: ConverterFieldSettingBase
    {
        public FeeSumConverterFieldSettings()
        {
            Settings = new FeeSumConverterFieldInnerSettings();
        }

        /// <summary>
        /// Typed view over the base Settings; the as-cast yields null when Settings holds an object
        /// of another type.
        /// </summary>
        public FeeSumConverterFieldInnerSettings XmlSetting
        {
            get => Settings as FeeSumConverterFieldInnerSettings;
            set => Settings = value;
        }
    }
}
