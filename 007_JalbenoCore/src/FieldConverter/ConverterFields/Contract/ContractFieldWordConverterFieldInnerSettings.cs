namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract
{
    using Jalbeno.Core.Localization;

    /// <summary>
    ///  Includes the settings for a contract field.
    /// </summary>
    public class ContractFieldWordConverterFieldInnerSettings
    {
        /// <summary>
        /// Gets or sets the Item.
        /// </summary>
        [LocalizedDisplayName(nameof(CoreResourceKeys.ContractFieldConverterFieldInnerSettings_Item_DisplayName))]
        [LocalizedDescription(nameof(CoreResourceKeys.ContractFieldConverterFieldInnerSettings_Item_Description))]
        [LocalizedCategory("Filter")]
        public string Item { get; set; }
    }
}
