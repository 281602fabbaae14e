/*
 * Abstract base for converter fields that render a value of type T as text. Subclasses supply the
 * name, settings type, description and GetValue. The base gives empty defaults for settings
 * initialization, Word settings and preloading, and holds the obsolete marker and the suggestion
 * importance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Base
{
    /// <summary>
    /// Basisklasse eines Konverterfeldes
    /// </summary>
    public abstract class ConverterFieldBase<T> : IConverterField<T>
    {
        /// <summary>
        /// Name des konvertierten Datenfeldes
        /// </summary>
        [NotNull, Localizable(false)]
        public abstract string Name { get; }
        [CanBeNull]
        public abstract Type SettingsType { get; }
        public abstract string GetValue(T data, IConverterFieldSetting parameter, [CanBeNull] IDictionary<string, object> settingsDictionary);
        [CanBeNull] public abstract string Description { get; }

        /// <summary>
        /// An empty hook that subclasses may override to fill in the settings object passed in.
        /// </summary>
        public virtual void InitializeNewSettings([NotNull] IConverterFieldSetting settings)
        {
        }

        /// <summary>
        /// Null means the field has no separate Word settings type; AuditionFieldDataConverterField
        /// overrides it.
        /// </summary>
        [CanBeNull]
        public virtual Type WordSettingsType => null;

        /// <summary>
        /// Null means no data section is requested for preloading.
        /// </summary>
        public virtual PreloadSection? DataToPreload => null;

        #region IConverterField<T> Members

        public ObsoleteAttribute Obsolete { get; set; }

        /// <summary> Gibt an, wie wahrscheinlich die Verwendung des Konverters ist.</summary>
        public Importance SuggestionImportance { get; set; }

        #endregion

        /// <summary>
        /// Returns Name, so lists and grids show the field by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
