namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Settings;
    using Jalbeno.Core.Properties;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Framework.Converter.Interfaces;

    /// <summary>
    /// Renders the anniversary of an activity; the inner settings only decide the argument passed
    /// to GetAnniversary.
    /// </summary>
    internal class AnniversaryConverterField : ConverterFieldBase<ts_DataActivity>
    {
        /// <summary>
        /// Functional name of Field. Not translatable. Needs to be Invariant in code
        /// </summary>
        public override string Name => "anniversary";

        /// <summary>
        /// Get value via single converter field settings
        /// </summary>
        /// <param name="data">data to _converter from</param>
        /// <param name="parameter">converterfield setting</param>
        /// <param name="settingsDictionary">additional settings</param>
        /// <returns>
        /// string
        /// </returns>
        public override string GetValue(ts_DataActivity data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // When no AnniversaryConverterFieldInnerSettings is attached, the call falls back to
            // GetAnniversary(false).
            if (parameter.Settings is AnniversaryConverterFieldInnerSettings settings)
            {
                return data.GetAnniversary(settings.AnniverdariesInt);
            }

            return data.GetAnniversary(false);
        }

        /// <summary>
        /// gets the settings type
        /// </summary>
        public override Type SettingsType => typeof(AnniversaryConverterFieldSetting);

        /// <summary>
        /// A Short Description of the functional Field
        /// </summary>
        public override string? Description => Resources.AnniversaryField_Description;
    }
}
