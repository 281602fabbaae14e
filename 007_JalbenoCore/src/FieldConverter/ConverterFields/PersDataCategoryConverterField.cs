/*
 * Renders a person's field data, optionally restricted to selected categories and ordered by
 * category sort value. GetValue gets the categories from stored setting ids or from the Item names
 * of field converter parameters, both looked up in the data cache, and then filters the person's
 * field data. With field converter parameters and no Format, the display texts are joined with ",
 * ". Otherwise the data goes through PersDataCategoryDataConverter and ConverterTools with the
 * original parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class PersDataCategoryConverterField : ConverterFieldBase<Tuple<ts_DataPerson, ZusatzDatenBrief>>
	{
		private readonly string m_name;

		public PersDataCategoryConverterField() : this("Details")
		{
		}

		public PersDataCategoryConverterField(string name)
		{
			m_name = name;
		}

		public override string Name => m_name;

		public override Type SettingsType => typeof(PersDataCategoryDataConverterFieldSetting);

		public override string Description => string.Empty;

		#region Word Setup

		public override Type WordSettingsType => typeof(PersDataCategoryDataWordConverterFieldSettings);

		#endregion

		public override string GetValue(Tuple<ts_DataPerson, ZusatzDatenBrief> tupleData, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			HashSet<ts_DataPersonField> PersonFields;
			var useFormatAsDefinition = false;
			if (parameter is PersDataCategoryDataConverterFieldSetting converterFieldSettings)
			{
				PersonFields = GetCategories(converterFieldSettings);
			}
			else if (parameter is FieldConverterParameters fieldConverterParameters)
			{
				PersonFields = GetCategories(fieldConverterParameters);
				// An empty or missing Format switches to plain comma-joined display texts instead
				// of converter evaluation.
				if (string.IsNullOrEmpty(fieldConverterParameters.Format))
				{
					useFormatAsDefinition = true;
				}
			}
			else
			{
                // Any other setting type produces empty text.
                return string.Empty;
            }

			var p = tupleData.Item1;

			List<ts_DataPersonFieldData> datas;
			// A null category set means no restriction, so all of the person's field data is used.
			if (PersonFields == null)
				datas = p.PersonFieldData.OrderBy(n => n.PersDataCategory.Sort).ToList();
			else
				datas = p.PersonFieldData.Where(d => PersonFields.Contains(d.PersDataCategory)).OrderBy(n => n.PersDataCategory.Sort).ToList();

            if (useFormatAsDefinition)
			{
                // Yields empty text rather than null if JoinToString returns null.
                return datas.JoinToString(", ", n => n.DisplayText) ?? string.Empty;
            }

			var converter = new PersDataCategoryDataConverter(datas);

			return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
		}

		/// <summary>
		/// Looks up cached person field categories whose Code matches one of the Item names via
		/// EqualsAnyIC. A null lookup result is passed on as null, which GetValue treats as no
		/// category restriction.
		/// </summary>
		[CanBeNull]
		private HashSet<ts_DataPersonField> GetCategories(FieldConverterParameters fieldConverterParameters)
		{
			var cats = ts_evt.DataCache.GetDataByNames<ts_DataPersonField_C, ts_DataPersonField>(fieldConverterParameters.Item, (category, codes) => category.Code.EqualsAnyIC(codes));
			if (cats == null)
				return null;
			return cats.ToHashSet();
		}

		/// <summary>
		/// Loads categories by the stored primary key ids. GetValue tests membership through
		/// HashSet.Contains against each field data's PersDataCategory, so the equality of the
		/// cached instances decides which entries pass.
		/// </summary>
		private HashSet<ts_DataPersonField> GetCategories(PersDataCategoryDataConverterFieldSetting converterFieldSettings)
		{
			var PersCategories = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataPersonField_C, ts_DataPersonField>(converterFieldSettings.XmlSetting.PersDataCategoryIds);
			return PersCategories.ToHashSet();
		}
	}
}
