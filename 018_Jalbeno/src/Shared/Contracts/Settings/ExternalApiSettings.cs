/*
 * Holds two on/off flags, tagged with SettingsInfo naming "Web" and "ExternalApiSettings".
 */
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Shared.Contracts.Settings
{
    [SettingsInfo("Web", "ExternalApiSettings")]
    public class ExternalApiSettings
    {
        public bool UseBasicAuth { get; set; }
        /// <summary>
        /// Starts as true unless a value is assigned.
        /// </summary>
        public bool Enabled { get; set; } = true;
    }
}
