/*
 * Holds a table's fixed defaults and navigation target, and LoadSettings chooses the layout that
 * becomes Settings. The request's JSON column visibility, sizing and order, plus density, are
 * compared with the defaults and with the user's setting stored through SettingsAdapter. A changed
 * layout is written back. Settings lives on the instance, so a call that assigns nothing keeps the
 * previous value, or null.
 */
using Jalbeno.ApiServer.Settings;

namespace Jalbeno.ApiServer.VirtualTable;

public class TableConfig
{
    public TableConfig(
        string settingsKey, 
        MantineReactTableSettings defaultSettings, 
        List<Sort> defaultSort, 
        NavToAction navToAction)
    {
        NavToAction = navToAction;
        DefaultSort = defaultSort;
        SettingsKey = settingsKey;
        DefaultSettings = defaultSettings;
    }
    
    public NavToAction NavToAction { get; private set; }
    
    public List<Sort> DefaultSort { get; private set; }

    public MantineReactTableSettings Settings { get; private set; }
    
    public string SettingsKey { get; private set; }
    
    public MantineReactTableSettings DefaultSettings { get; private set; }

    public void LoadSettings(VirtualTableRequest request, List<ColumnDefinition> columns)
    {
        SettingsAdapter adapter;
        // Mobile layouts are kept under the key with a -Mobile suffix, apart from desktop ones.
        if (request.IsMobile)
            adapter = new SettingsAdapter($"{SettingsKey}-Mobile");
        else
            adapter = new SettingsAdapter(SettingsKey);
        MantineReactTableSettings? setting = adapter.GetUserSetting();

        var columnVisibility =
            System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, bool>>(request.ColumnVisibility);
        var columnSizing =
            System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, int>>(request.ColumnSizing);
        var columnOrder = System.Text.Json.JsonSerializer.Deserialize<List<string>>(request.ColumnOrder);
        var currentTableSettings = new MantineReactTableSettings(columnVisibility!, columnSizing!, columnOrder!, request.Density);
            
        // Ignore Settings when they are all default
        if (currentTableSettings.Equals(DefaultSettings, columns) && setting != null)
            Settings = setting;
        
        if (currentTableSettings.Equals(DefaultSettings, columns) && setting == null)
        {
            Settings = DefaultSettings;
        }

        // Update Settings when they are not default
        if (!currentTableSettings.Equals(DefaultSettings, columns) &&
            !currentTableSettings.Equals(setting, columns) &&
            !currentTableSettings.Equals(new MantineReactTableSettings(), columns))
        {
            Settings = currentTableSettings;
            
            if (!currentTableSettings.Equals(setting, columns) && !currentTableSettings.Equals(DefaultSettings, columns))
            {
                adapter.SetUserSetting(currentTableSettings);
            }
        }
    }
}
