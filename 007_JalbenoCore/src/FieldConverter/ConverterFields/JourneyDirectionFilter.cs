/*
 * Filters journeys by direction; All has value 0 and is thus the default of an unset field.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum JourneyDirectionFilter
    {
        All = 0,
        OutwardJourney = 1,
        ReturnJourney = 2
    }
}
