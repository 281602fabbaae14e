namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract;


using global::Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using global::Jalbeno.Framework.Annotations;
using global::Jalbeno.Framework.Aspose;

/// <summary>
///  Includes the settings for a contract field converter field.
/// </summary>
public class ContractFieldConverterFieldSettings : ConverterFieldSettingBase
{
    /// <summary>
    /// Copies the separator and the "Item" parameter. A missing key leaves the item null, which the
    /// converter field treats as no item.
    /// </summary>
    public ContractFieldConverterFieldSettings(FieldConverterParameters fcp) : this()
    {
        Seperator = fcp.Separator;
        fcp.Parameters.TryGetValue("Item", out var item);
        XmlSettings.Item = item;
    }

    /// <summary>
    /// The inner settings are created here so they are never null after construction.
    /// </summary>
    public ContractFieldConverterFieldSettings()
    {
        XmlSettings = new();
    }

    /// <summary>
    /// Gets or sets the Inner Setting
    /// </summary>
    public ContractFieldConverterFieldInnerSettings XmlSettings
    {
        get => Settings as ContractFieldConverterFieldInnerSettings;
        [UsedImplicitly]
        set => Settings = value;
    }

    /// <summary>
    /// Gets a value indicating whether the Setting has Inner Settings.
    /// </summary>
    public override bool HasInnerSettings => true;
}
