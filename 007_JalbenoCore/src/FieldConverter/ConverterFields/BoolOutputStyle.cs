/*
 * Ways a boolean is written out: as a number, as true/false, as yes/no, or in a custom form.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum BoolOutputStyle
    {
        Numeric = 0,
        TrueFalse,
        YesNo,
        Custom
    }
}
