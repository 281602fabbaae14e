/*
 * Holds web calendar options with built-in defaults and can overlay them from an optional
 * settings.webcalendar.config in a Config folder under the application base directory. Each
 * appSettings key is parsed on its own, and a missing or invalid value keeps the default.
 */
using System.Configuration;
using System.Globalization;
using System.Xml.Serialization;

namespace Jalbeno.ApiServer.WebCalendar;

[XmlRoot]
public class WebCalendarSettings
{
    public const string SectionName = "WebCalendar";

    public bool WebcalsEnabled { get; set; } = true;

    public int WebcalPort { get; set; } = 80;

    public int WebcalForwardedPort { get; set; } = 80;

    public static WebCalendarSettings LoadSettingsFromConfigFile()
    {
        var settings = new WebCalendarSettings();
        // BaseDirectory ends with a separator, so GetDirectoryName yields the base directory
        // itself.
        string appDataFolder = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory)!;
        string configPath = Path.Combine(appDataFolder, "Config", "settings.webcalendar.config");
        if (File.Exists(configPath))
        {
            ExeConfigurationFileMap fileMap = new() { ExeConfigFilename = configPath };
            Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            if (bool.TryParse(config.AppSettings.Settings["WebcalsEnabled"]?.Value, out var webcalsEnabled))
            {
                settings.WebcalsEnabled = webcalsEnabled;
            }

            // Ports must parse as positive invariant-culture integers; zero or negative values
            // keep 80.
            if (int.TryParse(config.AppSettings.Settings["WebcalPort"]?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var webcalPort) && webcalPort > 0)
            {
                settings.WebcalPort = webcalPort;
            }

            if (int.TryParse(config.AppSettings.Settings["WebcalForwardedPort"]?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var webcalForwardedPort) && webcalForwardedPort > 0)
            {
                settings.WebcalForwardedPort = webcalForwardedPort;
            }
            else
            {
                // When missing or invalid, the forwarded port follows WebcalPort, so 8080 applies
                // to both. Without the file, both stay 80.
                settings.WebcalForwardedPort = settings.WebcalPort;
            }
        }

        return settings;
    }
}
