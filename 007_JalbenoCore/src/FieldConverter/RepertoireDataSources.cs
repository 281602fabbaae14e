/*
 * Combinable flags naming repertoire data sources; no member uses value 1, and All is 255, which
 * sets every listed bit at once.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [Flags]
    public enum RepertoireDataSources
    {
        None = 0,

        Cast = 2,
        BasicCast = 4,

        WorkRepertoire = 8,

        All = 255,
    }
}
