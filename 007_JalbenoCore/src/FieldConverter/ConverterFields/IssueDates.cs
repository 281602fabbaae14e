/*
 * Serializable, localized choice of when dates are issued: never, when required, or always.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum IssueDates
    {
        Never = 0,
        WhenRequired,
        Always
    }
}
