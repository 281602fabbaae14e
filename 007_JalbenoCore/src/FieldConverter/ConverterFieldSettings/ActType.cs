/*
 * Serializable, localized choice between acts, breaks or both; Default is an alias that shares the
 * value 0 with Both.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ActType
    {
        Both = 0,
        Act,
        Break,
        /// <summary>The default: acts and breaks.</summary>
        Default = Both
    }
}
