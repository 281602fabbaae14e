using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Leading-team field for one production part; all metadata, including the name, is taken from
	/// the wrapped LeadingTeamConverterField.
	/// </summary>
	internal class ProductionPartLeadingTeamConverterField : ConverterFieldBase<ProductionChild>
	{
		public ProductionPartLeadingTeamConverterField(Zeitraum period, bool withUnderStudy, bool withBasicCast, string name)
		{
			m_leadingTeamConverterField = new LeadingTeamConverterField(period, withUnderStudy, withBasicCast, name) { FilterByRoleProduction = true };
		}

		/// <summary>
		/// Liefert den vom Datenfeld geforderten Wert des Datenobjektes.
		/// </summary>
		/// <param name="data">Das Datenobjekt zu welchem der Wert benötigt wird.</param>
		/// <param name="parameter">Parameter für das Datenfeld</param>
		/// <param name="settingsDictionary">Materialize der Settings</param>
		/// <returns>Den Wert des Datenfeldes zu dem angegebenen Datenobjekt.</returns>
		public override string GetValue(ProductionChild data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			// A null data is passed on as a null production; the wrapped field decides what that
			// yields.
			ts_DataProduction child = data?.ChildProduction;
			return m_leadingTeamConverterField.GetValue(child, parameter, settingsDictionary);
		}

		#region Implementation of ConverterFieldBase<ProductionChild>

		public override string Name => m_leadingTeamConverterField.Name;

		public override string Description => m_leadingTeamConverterField.Description;

		[CanBeNull]
		public override Type SettingsType => m_leadingTeamConverterField.SettingsType;

		[CanBeNull]
		public override Type WordSettingsType => m_leadingTeamConverterField.WordSettingsType;

		#endregion

		private readonly LeadingTeamConverterField m_leadingTeamConverterField;

		public override PreloadSection? DataToPreload => m_leadingTeamConverterField.DataToPreload;
	}
}
