/*
 * Holds a single Period value, tagged with the SettingsInfo keys CountdownScheduling and
 * FormSettings.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
    [SettingsInfo("CountdownScheduling", "FormSettings")]
    public class CountdownSchedulingSettings
    {
        public Zeitraum Period { get; set; }

        public CountdownSchedulingSettings()
        {
        }
    }
}
