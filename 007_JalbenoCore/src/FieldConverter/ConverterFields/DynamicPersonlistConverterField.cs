/*
 * Exposes a list of persons as a converter field. A caller-supplied function picks the persons for
 * each data item, and a ContactConverter built over that list produces the output.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a generic field converter for person list.
	/// </summary>
	/// <typeparam name="T">Base value.</typeparam>
	public class DynamicPersonlistConverterField<T> : ConverterFieldBase<T>
	{
		private readonly string m_description;
		private readonly string m_name;
		private readonly Func<T, IEnumerable<ts_DataPerson>> m_personFunc;

		/// <summary>
		/// Stores the arguments without checking them. The person function runs only when GetValue
		/// is called.
		/// </summary>
		public DynamicPersonlistConverterField(Func<T, IEnumerable<ts_DataPerson>> personFunc, string name, string description)
		{
			this.m_personFunc = personFunc;
			this.m_name = name;
			this.m_description = description;
		}

		/// <inheritdoc />
		public override string Name => this.m_name;

		/// <inheritdoc />
		public override Type SettingsType => typeof(ListConverterFieldSetting<Tuple<ts_DataPerson, ZusatzDatenBrief>, ContactConverter>);

		/// <inheritdoc />
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			// A new converter is built on each call, so every evaluation sees the persons the
			// function returns for that data item. The converter and the setting parameter then go
			// to ConverterTools.GetValueViaConverterFieldSetting, which produces the string.
			ContactConverter converter = new(this.m_personFunc(data));
			return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
		}

		/// <inheritdoc />
		public override string Description => this.m_description;
	}
}
