/*
 * Builds a text listing of timed work shifts per duty day for a document field whose name and
 * description are set at construction. GetValue resolves a settings object, gets the duty days
 * from the data function and orders them by date. For each day that has at least one timed work
 * shift, it writes the date followed by that day's shift periods. CreateShiftString is the fold
 * step that appends one shift's start and end times to the day's text.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract;

using System;
using System.Collections.Generic;
using System.Linq;

using global::Jalbeno.Core.FieldConverter.Converter.Contract;
using global::Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using global::Jalbeno.Core.FieldConverter.ConverterFields.Base;
using global::Jalbeno.DataClasses.Perso;
using global::Jalbeno.Framework.Annotations;
using global::Jalbeno.Framework.Aspose;
using global::Jalbeno.Framework.Converter.Interfaces;
using global::Jalbeno.Framework.Extensions;

/// <summary>
/// Dyn Mitglieder mit Schichten
/// </summary>
public class DynamicShiftConverterField<T> : ConverterFieldBase<T>
{
    private readonly string m_name;
    /// <summary>
    /// Supplies the duty days for a data object and is called once per GetValue.
    /// </summary>
    private readonly Func<T, IList<DutyDay>> m_dataFunc;

    private readonly string m_description;

    public DynamicShiftConverterField(string name, string description, Func<T, IList<DutyDay>> dataFunc)
    {
        this.m_name = name;
        this.m_description = description;
        this.m_dataFunc = dataFunc;
    }

    /// <summary>
    ///  Name des Parameters im Aspose.Word Dokument.
    /// </summary>
    public override string Name => this.m_name;

    /// <summary>
    ///  Gibt alle Converter Settings der Instanz zurück.
    /// </summary>
    public override Type SettingsType => typeof(DynamicShiftConverterFieldSettings);

    /// <summary>
    /// Creates a string of all appointments of one employees.
    /// </summary>
    private static string CreateShiftString(string shiftsString, IShift shift, DynamicShiftConverterFieldSettings setting)
    {
        // A shift without a period adds nothing, so a day with only untimed shifts is left out of
        // the result.
        if (shift.Period == null)
        {
            return shiftsString;
        }

        // Start and end use TimeFormat and are joined by a hyphen, giving "08:00-16:30" with
        // "HH:mm". The Add extension combines this with the earlier shifts using " / ".
        shiftsString = shiftsString.Add(string.Format("{0}-{1}", shift.Period.Value.Start.ToString(setting.XmlSetting?.TimeFormat), shift.Period.Value.End.ToString(setting.XmlSetting?.TimeFormat)), " / ");
        return shiftsString;
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>Value</returns>
    public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        // Settings resolve in this order: the own settings type, settings built from raw
        // parameters (defaults "d" and "HH:mm"), or a new default object.
        var setting = parameter as DynamicShiftConverterFieldSettings;
        if (setting == null)
        {
            var fcp = parameter as FieldConverterParameters;
            if (fcp == null)
            {
                setting = new DynamicShiftConverterFieldSettings();
            }
            else
            {
                setting = new DynamicShiftConverterFieldSettings(fcp);
            }
        }
        // With no separator set, each day's entry is separated by a line break.
        if (setting.Seperator == null)
        {
            setting.Seperator = Environment.NewLine;
        }

        var items = this.m_dataFunc(data);

        var result = string.Empty;

        // Days are sorted by date, so the output is chronological whatever order the source uses.
        foreach (var dataSub in items.OrderBy(n => n.Date))
        {
            var shifts = dataSub.GetWorkShifts().Aggregate(string.Empty, (current, s) => CreateShiftString(current, s, setting));
            // Days whose shifts produced no text get no entry at all.
            if (!string.IsNullOrEmpty(shifts))
            {
                // Appends the formatted date plus ": " using the separator, then the day's shifts.
                result = result.Add($"{dataSub.Date.ToString(setting.XmlSetting?.DateFormat)}: ", setting.Seperator);
                result += shifts;
            }
        }

        // Literal backslash-n sequences, such as one typed into a separator setting, become real
        // line breaks.
        return result.Replace(@"\n", Environment.NewLine);
    }

    /// <summary>
    /// Gets the description.
    /// </summary>
    public override string Description { get { return this.m_description; } }
}
