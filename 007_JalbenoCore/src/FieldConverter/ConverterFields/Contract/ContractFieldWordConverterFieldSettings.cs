namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract;

using global::Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using global::Jalbeno.Framework.Annotations;
using global::Jalbeno.Framework.Aspose;
using global::Jalbeno.Framework.Converter.Interfaces;

/// <summary>
///  Includes the Word settings for a contract field converter field.
/// </summary>
public class ContractFieldWordConverterFieldSettings : ConverterFieldSettingBase, IFieldFormatBuilder
{
    /// <summary>
    /// Same parsing as the stored contract setting: the separator and an optional "Item" parameter.
    /// </summary>
    public ContractFieldWordConverterFieldSettings(FieldConverterParameters fcp) : this()
    {
        Seperator = fcp.Separator;
        fcp.Parameters.TryGetValue("Item", out var item);
        XmlSettings.Item = item;
    }

    public ContractFieldWordConverterFieldSettings()
    {
        XmlSettings = new ContractFieldWordConverterFieldInnerSettings();
    }

    /// <summary>
    /// Gets or sets the Setting
    /// </summary>
    public ContractFieldWordConverterFieldInnerSettings XmlSettings
    {
        get => Settings as ContractFieldWordConverterFieldInnerSettings;
        [UsedImplicitly]
        set => Settings = value;
    }

    /// <summary>
    /// Gets a value indicating whether the Setting has Inner Settings.
    /// </summary>
    public override bool HasInnerSettings => true;

    /// <summary>
    /// Converts the Contract to Aspose field format string.
    /// </summary>
    /// <returns>The field format string.</returns>
    public string ToFieldFormatString()
    {
        // The inner settings can be replaced through the setter, so a null or foreign object gives
        // an empty format string.
        var inner = XmlSettings;
        if (inner == null)
        {
            return string.Empty;
        }

        var parameters = string.Empty;
        // Only the item is written, for example item "X" gives "§item_X". The separator is not
        // part of the string.
        if (!System.String.IsNullOrEmpty(inner.Item))
        {
            parameters += $"§item_{inner.Item}";
        }

        return parameters;
    }
}
