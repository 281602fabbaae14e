/*
 * Sums the cast time of a production over the period of the ActivityFilter stored in the shared
 * settings dictionary. The sum is restricted by the activity types, categories, task areas and
 * contact categories in the field settings, and optionally by an ensemble person id list. The
 * total is formatted according to DurationOutputStyle. A missing data object, parameter,
 * dictionary, filter or inner settings gives an empty string.
 */
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Properties;

using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class CastSumConverterField : ConverterFieldBase<ts_DataProduction>
    {
        public override string Name => "CastSum";

        public override Type SettingsType => typeof (CastSumConverterFieldSettings);

        public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            if (settingsDictionary == null || parameter == null || data == null)
                return string.Empty;

            if (!settingsDictionary.TryGetValue("ActivityFilter", out var afObj))
                return string.Empty;

            // This is a direct cast, so a value of another type stored under "ActivityFilter"
            // throws InvalidCastException.
            var filter = (ActivityFilter) afObj;
            var zeitraum = filter.Period;

            var settings = parameter.Settings as CastSumConverterFieldInnerSettings;
            if (settings == null)
                return string.Empty;

            string ensembleIDString = string.Empty;
            if (settings.OnlyEnsemble)
            {
                // The ensemble id string is cached in the settings dictionary. The contract query
                // therefore runs once per dictionary, and later fields reuse the result, even when
                // it is empty.
                if (!settingsDictionary.TryGetValue("casttime.ensemble", out var idsString))
                {
                    var tsDBA = ts_evt.aktConnection;

                    var cFilter = new ContractFilter
                    {
                        ContractTypeTypes = new[] {ts_DataContractType.ts_ContractTypesCategory.All},
                        Period = zeitraum,
                    };

                    // Contracts of all contract type categories in the filter's period are
                    // collected, and their PersonId values are joined into one id string.
                    ensembleIDString = new ts_DataContract_C(tsDBA, cFilter, null).JoinIdString(c => c.PersonId, -1);
                    settingsDictionary.Add("casttime.ensemble", ensembleIDString);
                }
                else
                    ensembleIDString = idsString as string;
            }

            if (settings.DurationOutputStyle == DurationOutputStyle.FourHours)
            {

                var sum = ts_DataCast_C.GetCastSumFixed4Hours(
                    data, 
                    zeitraum, 
                    settings.ActivityTypes, 
                    settings.Categories, 
                    settings.TaskAreaIds, 
                    settings.ContactCategories,
                    ensembleIDString);

                // The fixed four-hour sum prints without decimals, and a sum of zero prints as an
                // empty string, unlike the minute-based styles below.
                return sum != 0 ? sum.ToString("N0") : string.Empty;

            }

            var castSumInMinutes = ts_DataCast_C.GetCastSum(
                data,
                zeitraum,
                settings.ActivityTypes, 
                settings.Categories, 
                settings.TaskAreaIds, 
                settings.ContactCategories, 
                ensembleIDString);

            switch (settings.DurationOutputStyle)
            {
                case DurationOutputStyle.Hours:
                    // With 150 minutes, Hours gives "2.50" and HoursRounded gives "2", because
                    // Math.Round rounds halves to even; 210 minutes would round 3.5 to "4". All
                    // number formats here use the current culture.
                    return (castSumInMinutes / 60d).ToString("N2");
                case DurationOutputStyle.HoursRounded:
                    return Math.Round((castSumInMinutes / 60d)).ToString("N0");
                case DurationOutputStyle.HoursAndMinutes:
                    // Total hours are shown without wrapping at a day, so 1500 minutes renders
                    // as "25:00".
                    var ts = new TimeSpan(0, castSumInMinutes, 0);
                    return string.Format("{0:00}:{1:00}", (int) ts.TotalHours, ts.Minutes);
                case DurationOutputStyle.Minutes:
                    return castSumInMinutes.ToString("N0");
            }
            // Minutes and any other style print whole minutes with group separators, for example
            // 1500 as "1,500" in an English culture.
            return castSumInMinutes.ToString("N0");
        }

        public override string Description => Resources.CastSumConverterField_Description;
    }
}
