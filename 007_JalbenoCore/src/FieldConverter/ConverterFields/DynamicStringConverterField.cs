using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a field converter.
	/// </summary>
	/// <typeparam name="T">type of data to convert</typeparam>
	public class DynamicStringConverterField<T> : ConverterFieldBase<T>
	{
		private readonly Func<T, string> m_valueFunc;
		private readonly string m_name;
		private readonly string m_description;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicStringConverterField{T}"/> class.
		/// </summary>
		/// <param name="name">name of the field</param>
		/// <param name="valueFunc">value to convert</param>
		public DynamicStringConverterField([Localizable(false)] string name, Func<T, string> valueFunc)
			: this(name, string.Empty, valueFunc)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicStringConverterField{T}"/> class.
		/// </summary>
		/// <param name="name">name of the field</param>
		/// <param name="description">Description</param>
		/// <param name="valueFunc">value to convert</param>
		public DynamicStringConverterField([Localizable(false)] string name, [Localizable(true)] string description, Func<T, string> valueFunc)
		{
			// No settings type is declared, so GetValue ignores its parameter and settings
			// arguments.
			this.m_name = name;
			this.m_description = description;
			this.m_valueFunc = valueFunc;
		}

		/// <inheritdoc />
		public override string Name => this.m_name;

		/// <inheritdoc />
		public override string Description => this.m_description;

		/// <inheritdoc />
		public override Type SettingsType => null;

		/// <inheritdoc />
		public override Type WordSettingsType => null;

		/// <inheritdoc />
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary) => this.m_valueFunc(data) ?? string.Empty;
	}
}
