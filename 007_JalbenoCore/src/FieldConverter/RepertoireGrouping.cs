/*
 * Grouping of repertoire output as flags: either None or grouping by production.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [Flags]
    public enum RepertoireGrouping
    {
        None = 0,
        Production = 1
    }
}
