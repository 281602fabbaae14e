using System;
using System.Collections.Generic;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a field converter.
	/// </summary>
	/// <typeparam name="T">type of data to convert</typeparam>
	public class DynamicPeriodConverterField<T> : ConverterFieldBase<T>
	{
		private readonly string m_name;
		private readonly string m_description;
		private readonly Func<T, IConverterFieldSetting, Tuple<Zeitraum, string>> m_func;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicPeriodConverterField{T}"/> class.
		/// </summary>
		/// <param name="name">name of the field</param>
		/// <param name="func">converter provider</param>
		public DynamicPeriodConverterField(string name, Func<T, IConverterFieldSetting, Tuple<Zeitraum, string>> func)
			: this(name, string.Empty, func)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicPeriodConverterField{T}"/> class.
		/// </summary>
		/// <param name="name">name of the field</param>
		/// <param name="description">Description</param>
		/// <param name="func">converter provider</param>
		public DynamicPeriodConverterField(string name, string description, Func<T, IConverterFieldSetting, Tuple<Zeitraum, string>> func)
		{
			this.m_name = name;
			this.m_description = description;
			this.m_func = func;
		}

		/// <inheritdoc />
		public override string Name => this.m_name;

		/// <inheritdoc />
		public override string Description => this.m_description;

		/// <inheritdoc />
		public override Type SettingsType => typeof(DynamicConverterFieldSettings);

		/// <inheritdoc />
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			// The delegate receives the field settings, so it can choose both the period and the
			// format string from them.
			Tuple<Zeitraum, string> result = this.m_func(data, parameter);
			PeriodConverter converter = new(result.Item1);
			// MoveNext is called before evaluation, so the converter is positioned on its single
			// period when the format string is read.
			converter.MoveNext();

			string formatString = result.Item2;
			// An empty or null format falls back to the "[period]" placeholder, so the field is
			// never evaluated against an empty template.
			if (string.IsNullOrEmpty(formatString))
			{
				formatString = "[period]";
			}

			return converter.EvaluateString(formatString);
		}
	}
}
