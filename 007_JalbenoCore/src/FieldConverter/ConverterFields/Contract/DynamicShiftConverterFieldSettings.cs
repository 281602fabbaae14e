namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract;

using global::Jalbeno.Core.FieldConverter.Converter.Contract;
using global::Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using global::Jalbeno.DataClasses.Perso;
using global::Jalbeno.Framework.Annotations;
using global::Jalbeno.Framework.Aspose;
using global::Jalbeno.Framework.Converter.Interfaces;


/// <summary>
///  Includes the settings for a Dynamic Employee Shift Converter Field.
/// </summary>
public class DynamicShiftConverterFieldSettings : ListConverterFieldSettingBase
{
    /// <summary>
    /// Gets the converter.        
    /// </summary>
    private readonly IConverter m_converter;

    /// <summary>
    /// Missing formats fall back to the short date pattern "d" and 24-hour "HH:mm". The inner
    /// settings are replaced, not merged.
    /// </summary>
    public DynamicShiftConverterFieldSettings(FieldConverterParameters fcp) : this()
    {
        Seperator = fcp.Separator;
        if (!fcp.Parameters.TryGetValue("DateFormat", out var dateFormat))
        {
            dateFormat = "d";
        }
        if (!fcp.Parameters.TryGetValue("TimeFormat", out var timeFormat))
        {
            timeFormat = "HH:mm";
        }

        Settings = new DynamicShiftConverterFieldInnerSetting { DateFormat = dateFormat, TimeFormat = timeFormat };
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DynamicShiftConverterFieldSettings" /> class.
    /// </summary>
    public DynamicShiftConverterFieldSettings()
    {
        // Each instance gets its own data-less converter, positioned on its first element, which
        // only serves to resolve formats.
        this.m_converter = new ShiftConverter((DutyDay)null);
        this.m_converter.MoveNext();
    }

    /// <summary>
    /// Gets or sets the Setting
    /// </summary>
    public DynamicShiftConverterFieldInnerSetting XmlSetting
    {
        // A settings object built by the parameterless constructor has no inner settings, so this
        // returns null until one is assigned.
        get => this.Settings as DynamicShiftConverterFieldInnerSetting;
        [UsedImplicitly]
        set => this.Settings = value;
    }

    protected override IConverter GetConverter() => this.m_converter;
}
