/*
 * Lists the parts of any base data type as ProductionChild items through the dynamic list
 * machinery with ProductionPartConverter. The caller supplies how parts are read, how a converter
 * is built and how an item is matched against filter strings. The read function is also kept here,
 * and the settings type is fixed to ProductionPartsListConverterFieldSettings.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ProductionPartsListConverterField<TBaseData> :
		DynamicListConverterField<TBaseData, ProductionChild, ProductionPartConverter>
	{
		public ProductionPartsListConverterField([NotNull] string name, Func<TBaseData, IList<ProductionChild>> getDataFunc, [NotNull] Func<TBaseData, IEnumerable<ProductionChild>, IConverter> getConverterFunction, [NotNull] Func<ProductionChild, string[], bool> equalsItemFunction)
			: base(name, getDataFunc, getConverterFunction, equalsItemFunction)
		{
			m_getDataFunc = getDataFunc;
		}

		#region Overrides of ConverterFieldBase<TBaseData>

		public override string GetValue(TBaseData data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			// The part list is read once per call and handed over with the data, so the shared
			// formatting works on exactly this list.
			return GetValueViaConverterFieldSetting(data, parameter, settingsDictionary, m_getDataFunc(data));
		}

		public override Type SettingsType => typeof(ProductionPartsListConverterFieldSettings);

		#endregion

		/// <summary>
		/// The same read function that was passed to the base constructor.
		/// </summary>
		private readonly Func<TBaseData, IList<ProductionChild>> m_getDataFunc;
	}
}
