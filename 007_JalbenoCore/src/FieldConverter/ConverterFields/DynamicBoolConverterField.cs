/*
 * Renders a nullable boolean that a caller-supplied function takes from each data item. GetValue
 * evaluates that function, then picks a BoolValueParameter from the field setting and lets it
 * format the value. The output text is therefore decided by whichever parameter the configuration
 * yields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DynamicBoolConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, bool?> m_valueFunc;
        private readonly string m_name;
        private readonly string m_description;

        public DynamicBoolConverterField([Localizable(false)] string name, Func<T, bool?> valueFunc) : this(
            name,
            string.Empty,
            valueFunc)
        {
        }

        public DynamicBoolConverterField([Localizable(false)] string name, [Localizable(true)] string description,
                                         Func<T, bool?> valueFunc)
        {
            m_name = name;
            m_description = description;
            m_valueFunc = valueFunc;
        }

        public override string Name => m_name;

        public override string Description => m_description;

        public override Type SettingsType => typeof(DynamicBoolConverterFieldSettings);

        /// <summary>
        /// Word output uses the same settings type as every other target.
        /// </summary>
        public override Type WordSettingsType => SettingsType;

        public override string GetValue(T data, IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            var isGood = m_valueFunc(data);
            var activeBoolValueParameter = GetBoolValueParameter(parameter);
            return activeBoolValueParameter.FormatValue(isGood);
        }

        [NotNull]
        private BoolValueParameter GetBoolValueParameter([CanBeNull] IConverterFieldSetting parameter)
        {
            // Typed settings win; their parameter is used when present, otherwise a default
            // BoolValueParameter.
            if (parameter is DynamicBoolConverterFieldSettings boolSetting)
            {
                return boolSetting.XmlSetting ?? new BoolValueParameter();
            }

            // Anything that is not FieldConverterParameters, including a null setting, becomes
            // null here and so falls back to a default parameter.
            var fieldConverterParameters = parameter as FieldConverterParameters;
            return ExtractParameterFromFieldConverterParameters(fieldConverterParameters);
        }

        private BoolValueParameter ExtractParameterFromFieldConverterParameters([CanBeNull]
                                                                                FieldConverterParameters parameters)
        {
            var boolValueParameter = new BoolValueParameter();
            if (parameters == null)
            {
                return boolValueParameter;
            }

            // The raw Pattern string goes through the same ConfigureFromFormatString that the
            // settings class uses in its Pattern setter.
            boolValueParameter.ConfigureFromFormatString(parameters.Pattern);
            return boolValueParameter;
        }
    }
}
