using System;
using Jalbeno.Framework.Tools.FeierTage;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>A holiday category of the working-time-services formula and the factor its services count with.</summary>
    [Serializable]
    public class HolidayServiceSetting
    {
        public ts_FeiertagArt HolidayCategory { get; set; }
        public double Factor { get; set; } = 1;
    }
}
