/*
 * Holds the countdown scheduling Period, stored as settings under the keys in the SettingsInfo
 * attribute.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo
{
    [SettingsInfo("CountdownScheduling", "FormSettings")]
    public class CountdownSchedulingSettings
    {
        public Zeitraum Period { get; set; }
    }
}
