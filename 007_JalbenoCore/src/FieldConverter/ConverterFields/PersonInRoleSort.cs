/*
 * Sort order for persons within a role: by first performance, performance count or name, with
 * FirstPerformance as value 0.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PersonInRoleSort
    {
        FirstPerformance = 0,
        PerformanceCount,
        Name
    }
}
