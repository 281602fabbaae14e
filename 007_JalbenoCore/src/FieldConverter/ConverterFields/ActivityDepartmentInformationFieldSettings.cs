/*
 * Holds the settings for the department information field. Each instance starts with fresh inner
 * settings and an empty output list. A single ActivityDepartmentInformationConverter, created once
 * for the type, is returned from GetConverter.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Mit diesem Feld werden die Angaben für die BusinessUnit gesendet.
    /// </summary>
    public class ActivityDepartmentInformationFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly ActivityDepartmentInformationConverter Converter;

        static ActivityDepartmentInformationFieldSettings()
        {
            // Built over a null information object and advanced once with MoveNext. The field is
            // static and readonly, so every instance shares exactly this converter.
            Converter = new ActivityDepartmentInformationConverter((ActivityDepartmentInformation)null);
            Converter.MoveNext();
        }

        public ActivityDepartmentInformationFieldSettings()
        {
            Settings = new ActivityDepartmentInformationFieldInnerSettings();
            ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
        }

        /// <summary>
        /// Contains some configuration for XmlSettings.
        /// </summary>
        [CanBeNull]
        public ActivityDepartmentInformationFieldInnerSettings XmlSettings
        {
            // Returns null when Settings is unset or holds any other type.
            get => Settings as ActivityDepartmentInformationFieldInnerSettings;
            set => Settings = value;
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }
    }
}
