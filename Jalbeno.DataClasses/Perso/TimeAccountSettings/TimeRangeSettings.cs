using Jalbeno.Framework.Tools;
using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A range of times of day in the settings of a time account; End may pass midnight.</summary>
    [Serializable]
    public class TimeRangeSettings : TimeRange
    {

    }
}
