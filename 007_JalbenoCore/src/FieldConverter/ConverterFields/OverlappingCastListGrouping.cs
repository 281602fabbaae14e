/*
 * Grouping of overlapping cast lists: none, by activity, or by person; None is value 0.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum OverlappingCastListGrouping
    {
        None = 0,
        Activity,
        Person
    }
}
