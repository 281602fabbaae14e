namespace Jalbeno.Core.FieldConverter.ConverterFields;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

/// <summary>
/// Provides a field converter.
/// </summary>
/// <typeparam name="T">type of data to convert</typeparam>
public class DynamicNumberConverterField<T> : ConverterFieldBase<T>
{
	private readonly Func<T, double?> m_valFunc;
	private readonly string m_name;
	private readonly string m_description;
	private readonly string m_defaultNumberFormat;

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, Func<T, int?> valueFunc, string defaultNumberFormat = "N2")
		: this(name, string.Empty, arg => valueFunc(arg), defaultNumberFormat)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, Func<T, int> valueFunc, string defaultNumberFormat = "0")
		: this(name, string.Empty, arg => valueFunc(arg), defaultNumberFormat)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, Func<T, ulong> valueFunc, string defaultNumberFormat = "0")
		: this(name, string.Empty, arg => valueFunc(arg), defaultNumberFormat)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, Func<T, double?> valueFunc, string defaultNumberFormat = "N2")
		: this(name, string.Empty, valueFunc, defaultNumberFormat)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, Func<T, double> valueFunc, string defaultNumberFormat = "N2")
		: this(name, string.Empty, arg => valueFunc(arg), defaultNumberFormat)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicNumberConverterField{T}"/> class.
	/// </summary>
	/// <param name="name">name of the field</param>
	/// <param name="description">Description</param>
	/// <param name="valueFunc">value to convert</param>
	/// <param name="defaultNumberFormat">Default value for the <see cref="NumberValueParameter.Format"/>.</param>
	public DynamicNumberConverterField([Localizable(false)] string name, [Localizable(true)] string description, Func<T, double?> valueFunc, string defaultNumberFormat = "N2")
	{
		this.m_valFunc = valueFunc;
		this.m_name = name;
		this.m_description = description;
		this.m_defaultNumberFormat = defaultNumberFormat;
	}

	/// <inheritdoc />
	public override string Name => this.m_name;

	/// <inheritdoc />
	public override Type SettingsType => typeof(DynamicNumberConverterFieldSettings);

	/// <inheritdoc />
	public override Type WordSettingsType => this.SettingsType;

	/// <inheritdoc />
	public override void InitializeNewSettings(IConverterFieldSetting settings)
	{
		if (settings is DynamicNumberConverterFieldSettings s)
		{
			s.XmlSetting.Format = this.m_defaultNumberFormat;
		}
	}

	/// <inheritdoc />
	public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
	{
		// Every integer overload funnels into this single nullable-double delegate, so a null
		// result here can only come from the int? or double? overloads.
		double? d = this.m_valFunc(data);
		// A missing value yields an empty field rather than a formatted zero.
		if (!d.HasValue)
		{
			return string.Empty;
		}

		NumberValueParameter numberValueParameter;
		// Settings configured through the settings type are used directly; anything else is
		// treated as field-text parameters and parsed on each call.
		if (parameter is DynamicNumberConverterFieldSettings settings)
		{
			numberValueParameter = settings.XmlSetting;
		}
		else
		{
			var fieldConverterParameters = parameter as FieldConverterParameters;
			numberValueParameter = this.ExtractParameterFromFieldConverterParameters(fieldConverterParameters);
		}

		// The instance default format is passed along so that an empty Format still gets the
		// per-overload default ("N2" or "0").
		return ConfigureParameterAndFormatNumber(d.Value, numberValueParameter, settingsDictionary, this.m_defaultNumberFormat);
	}

	/// <summary>
	/// Configures the numberValueParameter and then formats the number.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <param name="numberValueParameter">The number value parameter.</param>
	/// <param name="settingsDictionary">The settings dictionary.</param>
	/// <param name="defaultNumberFormat">The default number format.</param>
	/// <returns>A <see cref="string"/> containing the formatted number.</returns>
	public static string ConfigureParameterAndFormatNumber(double value, NumberValueParameter numberValueParameter, IDictionary<string, object> settingsDictionary, string defaultNumberFormat)
	{
		// This mutates the passed parameter object, so a settings instance keeps the default
		// format after the first call.
		if (string.IsNullOrEmpty(numberValueParameter.Format))
		{
			numberValueParameter.Format = defaultNumberFormat;
		}

		// The culture from the settings dictionary applies only when the parameter has no culture
		// of its own, and only when the entry exists and is not null.
		if (string.IsNullOrEmpty(numberValueParameter.CultureName) && settingsDictionary != null && settingsDictionary.TryGetValue("DefaultNumberFormatCultureName", out object cultureNameObject) && cultureNameObject != null)
		{
			numberValueParameter.CultureName = cultureNameObject.ToString();
		}

		return ts_Tools.GetNumberValue(value, numberValueParameter);
	}

	/// <summary>
	/// Extracts the parameter from field converter parameters.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>A new instance of <see cref="NumberValueParameter"/> fitting the given <paramref name="parameter"/>.</returns>
	private NumberValueParameter ExtractParameterFromFieldConverterParameters([CanBeNull] FieldConverterParameters parameter)
	{
		// A null parameter yields a parameter with every property at its initial value; the
		// caller's default format then fills in Format.
		NumberValueParameter resultParameter = new();
		if (parameter == null)
		{
			return resultParameter;
		}

		// Fetches format out of parameters
		if (!string.IsNullOrEmpty(parameter.Pattern))
		{
			resultParameter.Format = parameter.Pattern;
		}

		// Item values other than "integralpart" or "fractionalpart" (case-insensitive) leave Part
		// unchanged.
		if (!string.IsNullOrEmpty(parameter.Item))
		{
			string partString = parameter.Item;
			if (string.Equals(partString, "integralpart", StringComparison.OrdinalIgnoreCase))
			{
				resultParameter.Part = NumberPart.IntegralPart;
			}
			else if (string.Equals(partString, "fractionalpart", StringComparison.OrdinalIgnoreCase))
			{
				resultParameter.Part = NumberPart.FractionalPart;

				// Gets the number of digits
				if (parameter.Parameters.TryGetValue("digits", out string digitsString)
				    && int.TryParse(digitsString, NumberStyles.Integer, CultureInfo.CurrentCulture, out int digits))
				{
					resultParameter.FractionalDigits = digits;
				}
			}
		}

		// The culture name is copied as given, without validation, even if it is empty.
		if (parameter.Parameters.TryGetValue("culture", out string culture))
		{
			resultParameter.CultureName = culture;
		}

		return resultParameter;
	}

	/// <inheritdoc />
	public override string Description => this.m_description;
}
