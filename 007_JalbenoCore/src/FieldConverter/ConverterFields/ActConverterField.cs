/*
 * Produces text about a production's acts and pauses for the template field "act". Settings come
 * either from parsed field parameters or from a typed settings object. The performance parts are
 * then narrowed by kind, by zero-based positions and by a one-based index, and reduced by an
 * output function. Count, TimeSpan and Period return text directly; the other styles wrap the
 * remaining parts in ActConverter and render them through ConverterTools.
 */
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.DataModel;
    using Jalbeno.Core.FieldConverter.Converter.Activity;
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Core.Properties;
    using Jalbeno.Framework.Aspose;
    using Jalbeno.Framework.Converter.Interfaces;

    public class ActConverterField : ConverterFieldBase<ts_DataProduction>
    {
        #region Propetries
        public override string Name => "act";

        public override string Description => Resources.ActConverterField_Description;

        public override Type SettingsType => typeof(ActConverterFieldSetting);

        public override Type WordSettingsType => typeof(ActWordConverterFieldSetting);

        #endregion

        #region Public methods

        /// <summary> Осуществляет преобразование значения текущего поля в зависимости от заданных параметров </summary>
        /// <param name="data"> Объект, представляющий постановку </param>
        /// <param name="parameter"> Параметры преобразования </param>
        /// <param name="settingsDictionary"> Словарь параметров </param>
        /// <returns> Результат преобразования </returns>
        public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            ActConverterFieldInnerSetting setting;

            // Plain field parameters fill only the act type and output style; the typed settings
            // object can also carry Positions and Index.
            if (parameter is FieldConverterParameters fieldConverterParameters)
            {
                setting = this.ConvertParametersToFieldSettings(fieldConverterParameters);
            }
            else if (parameter is ActConverterFieldSetting && parameter.Settings is ActConverterFieldInnerSetting settings)
            {
                setting = settings;
            }
            else
            {
                // Any other setting form yields empty text rather than an error.
                return String.Empty;
            }

            IList<PerformancePart> parts = PerformancePart.GetPerformanceParts(data);

            if (setting.TypeOfActs == ActType.Act)
            {
                // Act keeps only non-pause parts and Break keeps only pauses; any other ActType
                // keeps every part.
                parts = parts.Where(a => !a.IsPause).ToList();
            }
            else if (setting.TypeOfActs == ActType.Break)
            {
                parts = parts.Where(a => a.IsPause).ToList();
            }

            // 1. Позиции
            if (setting.Positions != null && setting.Positions.Count > 0)
            {
                // Positions are zero-based indexes into the list left after kind filtering;
                // IndexOf runs on that earlier list because the assignment happens after ToList.
                // Example: positions {0, 2} over four parts keep the first and third.
                parts = parts.Where(a => setting.Positions.Contains(parts.IndexOf(a))).ToList();
            }

            // 2. Индекс
            if (setting.Index - 1 >= parts.Count)
            {
                // Index is one-based: with two parts, Index 3 gives 3 - 1 = 2 >= 2 and returns
                // empty. Index 0 or below skips index selection.
                return String.Empty;
            }

            if (setting.Index > 0)
            {
                parts = new List<PerformancePart>
                {
                    parts[setting.Index - 1],
                };
            }

            // 3. Функция
            if (parts.Count == 0 && setting.OutputStyle != ListOutputFunction.Count)
            {
                // Count is exempt so that an empty selection yields "0" instead of empty text.
                return String.Empty;
            }

            switch (setting.OutputStyle)
            {
                case ListOutputFunction.First:
                    parts = new List<PerformancePart> { parts[0] };
                    break;
                case ListOutputFunction.Last:
                    parts = new List<PerformancePart> { parts.Last() };
                    break;
                case ListOutputFunction.Count:
                    // "N0" adds culture-specific group separators, e.g. 1234 becomes "1,234" under
                    // an English culture.
                    return parts.Count.ToString("N0");
                case ListOutputFunction.TimeSpan:
                    // The duration runs from the first part's Start to the last part's End, so
                    // pauses between them are included.
                    return (parts.Last().End - parts.First().Start).ToString();
                case ListOutputFunction.Period:
                    return parts.First().Start.ToShortTimeString() + " - " + parts.Last().End.ToShortTimeString();
            }

            // First and Last reach this line with one part; the remaining styles pass every
            // selected part.
            ActConverter converter = new ActConverter(parts);

            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }
        #endregion

        #region Service methods

        /// <summary>
        /// Enum.Parse ignores case but throws on an unknown name. A missing key falls back to
        /// ActType.Default or ListOutputFunction.TimeSpan.
        /// </summary>
        private ActConverterFieldInnerSetting ConvertParametersToFieldSettings(FieldConverterParameters fieldParameters)
        {
            var settings = new ActConverterFieldInnerSetting
            {
                TypeOfActs =
                    fieldParameters.Parameters.TryGetValue("acttype", out string actType)
                    ? (ActType)Enum.Parse(typeof(ActType), actType, true)
                    : ActType.Default,
                OutputStyle =
                    fieldParameters.Parameters.TryGetValue("outputstyle", out string outputStyle)
                    ? (ListOutputFunction)Enum.Parse(typeof(ListOutputFunction), outputStyle, true)
                    : ListOutputFunction.TimeSpan,
            };

            return settings;
        }
        #endregion
    }
}
