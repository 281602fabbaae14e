/*
 * Produces the text of a list field whose items are activity content descriptors. GetValue fetches
 * the descriptors with the list function given to the constructor and wraps them in an
 * ActivitySceneConverter. ConverterTools then renders them in one of two ways, depending on
 * whether typed settings or FieldConverterParameters arrive. ActivityContentConverterFieldSettings
 * is the settings type this field reports.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ActivityContentConverterField<T> : DynamicListConverterField<T, IActivityContentDescriptor, ActivitySceneConverter>
    {
        /// <summary>
        /// Holds the same delegate that is also passed to the base constructor. GetValue calls it
        /// on every evaluation.
        /// </summary>
        private Func<T, IEnumerable<IActivityContentDescriptor>> m_datafunc;

        public ActivityContentConverterField([NotNull] string name, [NotNull] Func<T, IEnumerable<IActivityContentDescriptor>> getListFunction,
            [NotNull] Func<T, IEnumerable<IActivityContentDescriptor>, IConverter> getConverterFunction, [NotNull] Func<IActivityContentDescriptor, string[], bool> equalsItemFunction)
            : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
            m_datafunc = getListFunction;
        }

        public ActivityContentConverterField([NotNull] string name, [CanBeNull] string description, [NotNull] Func<T, IEnumerable<IActivityContentDescriptor>> getListFunction,
            [NotNull] Func<T, IEnumerable<IActivityContentDescriptor>, IConverter> getConverterFunction, [NotNull] Func<IActivityContentDescriptor, string[], bool> equalsItemFunction)
            : base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
            m_datafunc = getListFunction;
        }
        /// <summary>
        /// Gibt die Type des Settings-Objektes zurück.
        /// </summary>
        /// <inheritdoc />
        public override Type SettingsType => typeof(ActivityContentConverterFieldSettings);

        /// <summary>
        /// Liefert die Daten für die Eigenschaft.
        /// </summary>
        /// <param name="data">Das Objekt, zu dem diese Eigenschaft gehört.</param>
        /// <param name="parameter">Optionaler Parameter.</param>
        /// <param name="settingsDictionary">Einstellungsdictionary.</param>
        /// <returns>Dekodierten Wert für die Eigenschaft.</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // The converter is built from fresh data before the setting type is checked, so the
            // list function runs even when the result ends up as an empty string.
            ActivitySceneConverter converter = new ActivitySceneConverter(m_datafunc(data));

            // Typed settings are checked before FieldConverterParameters. Both checks use "is", so
            // a null parameter fails them and falls through.
            if (parameter is ActivityContentConverterFieldSettings)
            {
                return ConverterTools.GetValueViaConverterFieldSetting((ActivityContentConverterFieldSettings)parameter, converter);
            }

            if (parameter is FieldConverterParameters)
            {
                return ConverterTools.GetValueViaFieldConverterParameters((FieldConverterParameters)parameter, converter);
            }

            // Reached for a null parameter and for any other IConverterFieldSetting type.
            return string.Empty;
        }
    }
}
