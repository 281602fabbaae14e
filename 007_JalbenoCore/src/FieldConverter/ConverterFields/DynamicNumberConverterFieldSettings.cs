/*
 * Keeps the number-formatting options of a dynamic number field in a NumberValueParameter stored
 * in the base Settings slot. Pattern is another name for that parameter's Format.
 * ToFieldFormatString turns the options back into a field format string made of "§"-prefixed
 * tokens.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields;

using System.Text;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

/// <summary>
/// Settings for dynamic number converter fields.
/// </summary>
public class DynamicNumberConverterFieldSettings : ConverterFieldSettingBase, IFieldFormatBuilder
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterFieldSettings"/> class.
	/// </summary>
	public DynamicNumberConverterFieldSettings() => this.Settings = new NumberValueParameter();

	/// <inheritdoc />
	public override string Pattern
	{
		get => this.XmlSetting.Format;
		set => this.XmlSetting.Format = value;
	}

	/// <summary>
	/// Gets or sets the XML settings.
	/// </summary>
	public NumberValueParameter XmlSetting
	{
		// Uses "as", so this returns null when Settings holds some other type; ToFieldFormatString
		// checks for that case.
		get => this.Settings as NumberValueParameter;
		set => this.Settings = value;
	}

	/// <inheritdoc />
	public string ToFieldFormatString()
	{
		NumberValueParameter setting = this.XmlSetting;
		if (setting == null)
		{
			return string.Empty;
		}

		StringBuilder result = new();

		// FormatAsWords takes priority over Format, so at most one format token is written.
		if (setting.FormatAsWords)
		{
			result.Append("§format_words");
		}
		else if (!string.IsNullOrEmpty(setting.Format))
		{
			result.Append("§format_").Append(setting.Format);
		}

		if (!string.IsNullOrEmpty(setting.CultureName))
		{
			result.Append("§culture_").Append(setting.CultureName);
		}

		if (setting.Part != NumberPart.All)
		{
			if (setting.Part == NumberPart.IntegralPart)
			{
				result.Append("§item_integralpart");
			}
			else if (setting.Part == NumberPart.FractionalPart)
			{
				// A digits token is added only for the fractional part. For example, Format "N2"
				// with the fractional part and 3 digits gives
				// "§format_N2§item_fractionalpart§digits_3".
				result.Append("§item_fractionalpart");
				result.Append("§digits_").Append(setting.FractionalDigits);
			}
		}

		return result.ToString();
	}
}
