using Jalbeno.Core.Settings;

namespace Jalbeno.Core.DataCleaning
{
    /// <summary>
    /// The settings of each cleaning rule are a global setting of section "DataCleaning" under the rule's id;
    /// a rule without stored settings starts from its new settings.
    /// </summary>
    public partial class DataCleaningService
    {
        public object LoadSettings(IDataCleaningRule cleaningRule)
        {
            return m_settingsService.GetGlobalSetting(cleaningRule.SettingsType, new SettingsInfo(SettingsSection, cleaningRule.Id), null)
                   ?? cleaningRule.CreateNewSettings();
        }

        public void SaveSettings(IDataCleaningRule cleaningRule, object settings)
        {
            m_settingsService.SetGlobalSetting(cleaningRule.SettingsType, new SettingsInfo(SettingsSection, cleaningRule.Id), settings);
        }
    }
}
