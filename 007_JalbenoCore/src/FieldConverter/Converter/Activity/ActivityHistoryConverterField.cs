/*
 * Produces a field whose value comes from a caller-supplied function that returns history entries
 * for an activity. GetValue first settles on an ActivityHistoryConverterFieldSettings and calls
 * the function with its inner settings. It then trims the entries according to the output
 * function. Finally it hands them to a HistoryConverter, which is rendered through ConverterTools
 * with those settings. The field asks for the Activity preload section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.History;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity;
internal class ActivityHistoryConverterField : ConverterFieldBase<ts_DataActivity>
{
    private readonly string                                                                                                              m_name;
    private readonly string                                                                                                              m_description;
    /// <summary>
    /// Takes the activity, the settings dictionary and the inner history settings, and returns the
    /// entries to render; GetValue calls it once.
    /// </summary>
    private readonly Func<ts_DataActivity, IDictionary<string, object>?, HistoryConverterFieldInnerSettings, IEnumerable<IHistoryEntry>> m_historyEntryFunc;

    public ActivityHistoryConverterField(string name, string description,
                                         Func<ts_DataActivity, IDictionary<string, object>?,
                                             HistoryConverterFieldInnerSettings, IEnumerable<IHistoryEntry>> historyEntryFunc)
    {
        m_name             = name;
        m_description      = description;
        m_historyEntryFunc = historyEntryFunc;
    }

    public override string Name
    {
        get { return m_name; }
    }

    public override Type SettingsType => typeof(ActivityHistoryConverterFieldSettings);


    public override string GetValue(ts_DataActivity? data, IConverterFieldSetting? parameter, IDictionary<string, object>? settingsDictionary)
    {
        // Settings of the expected type are used as given; general FieldConverterParameters are
        // wrapped, and anything else, including null, falls back to default settings.
        ActivityHistoryConverterFieldSettings? activitySettings = parameter as ActivityHistoryConverterFieldSettings;
        if (activitySettings == null)
        {
            FieldConverterParameters? fieldParam = parameter as FieldConverterParameters;
            activitySettings = fieldParam != null ? new ActivityHistoryConverterFieldSettings(fieldParam) : new ActivityHistoryConverterFieldSettings();
        }

        var historyEntries = m_historyEntryFunc(data!, settingsDictionary, activitySettings.XmlSettings);

        switch (activitySettings.XmlSettings.OutputFunction)
        {
            case OutputFunction.First:
                { // Get first history entry
                    IHistoryEntry? item = historyEntries.FirstOrDefault();
                    // An empty sequence, or a null first entry, gives an empty string instead of
                    // rendered output.
                    if (item == null) return string.Empty;

                    historyEntries = new[] { item };
                    break;
                }
            case OutputFunction.Last:
                { // Get last history entry
                    IHistoryEntry? item = historyEntries.LastOrDefault();
                    if (item == null) return string.Empty;

                    historyEntries = new[] { item };
                    break;
                }
            // Count skips the converter and returns the number formatted with "N0"; for example,
            // 1234 entries give "1,234" in an English culture.
            case OutputFunction.Count:
                { // Get number of history entries
                    return historyEntries.Count().ToString("N0");
                }
            case OutputFunction.List: // Get list of history entries
                { // Accept defaults
                    break;
                }
            // Any OutputFunction value not handled above throws.
            default: throw new ArgumentOutOfRangeException();
        }

        // For First and Last the converter sees a one-element array; for List it sees the sequence
        // the function returned.
        var converter = new HistoryConverter(string.Empty, historyEntries);
        return ConverterTools.GetValueViaConverterFieldSetting(activitySettings, converter);
    }

    public override string Description
    {
        get { return m_description; }
    }

    public override PreloadSection? DataToPreload
    {
        get { return PreloadSection.Activity; }
    }
}
