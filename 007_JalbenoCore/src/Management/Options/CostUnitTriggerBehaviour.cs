/*
 * Localized options for a cost unit trigger: not unique, unique within a period, or unique
 * overall.
 */
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Management.Options
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum CostUnitTriggerBehaviour
    {
        NonUnique,
        UniqueInPeriod,
        Unique        
    }
}
