namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract
{
    using Jalbeno.Core.Localization;

    /// <summary>
    ///  Includes the settings for a Dynamic Employee Shift Converter Field.
    /// </summary>
    public class DynamicShiftConverterFieldInnerSetting
    {
        /// <summary>
        /// Gets or sets the Date Format.
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the Time Format.
        /// </summary>
        public string TimeFormat { get; set; }
    }
}
