using System;
using System.Collections.Generic;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a converter field for <see cref="TimeSpan"/> values.
	/// </summary>
	/// <typeparam name="T">Base type.</typeparam>
	public class DynamicTimeSpanConverterField<T> : ConverterFieldBase<T>
	{
		private readonly Func<T, TimeSpan> m_func;
		private readonly string m_name;
		private readonly string m_description;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicTimeSpanConverterField{T}"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="description">The description.</param>
		/// <param name="func">The function.</param>
		public DynamicTimeSpanConverterField(string name, [LocalizationRequired] string description, Func<T, TimeSpan> func)
		{
			this.m_func = func;
			this.m_name = name;
			this.m_description = description;
		}

		/// <inheritdoc />
		public override string Name => this.m_name;

		/// <inheritdoc />
		public override Type SettingsType => typeof(DynamicTimeSpanConverterFieldSetting);

		/// <inheritdoc />
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			TimeSpan ts = this.m_func(data);

			string format;
			if (parameter is FieldConverterParameters fcp)
			{
				// When field-text parameters carry no format, the fallback is hours and minutes
				// with an escaped colon, as TimeSpan custom formats require.
				format = string.IsNullOrEmpty(fcp.Format) ? @"hh\:mm" : fcp.Format;
			}
			else
			{
				// Any parameter that is not FieldConverterParameters must be this settings type,
				// otherwise the cast throws.
				var setting = (DynamicTimeSpanConverterFieldSetting)parameter;
				format = setting.XmlSetting.TimeFormat;
			}

			// "min" is a keyword checked before the TimeSpan format is applied. It returns whole
			// total minutes with group separators; for example, 1 day 2 h 5 min gives 1,565 in a
			// culture that uses commas.
			if (format.Equals("min", StringComparison.OrdinalIgnoreCase))
			{
				return ts.TotalMinutes.ToString("N0");
			}

			return ts.ToString(format);
		}

		/// <inheritdoc />
		public override string Description => this.m_description;
	}
}
