/*
 * Reads the global Web/BaseUrl setting through a nullable lookup and a throwing one. The setting
 * is read with an empty default, and both null and empty become null. As a result,
 * GetBaseUrlOrThrow raises a ConfigurationException whenever the URL is unset or empty.
 */
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Settings;

namespace Jalbeno.Core.AppServer
{
    public class AppServerCoreSettingsService
    {
        private readonly ISettingsService m_settingsService;

        public AppServerCoreSettingsService(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
        }

        public string GetBaseUrlOrNull()
        {
            string given = m_settingsService.GetGlobalSetting<string>(new SettingsInfo("Web", "BaseUrl"), string.Empty);
            if (string.IsNullOrEmpty(given))
                return null;

            return given;
        }

        public string GetBaseUrlOrThrow()
        {
            string given = GetBaseUrlOrNull();
            if (string.IsNullOrEmpty(given))
                throw new ConfigurationException("Web/BaseUrl is not set", false);

            return given;
        }
    }
}
