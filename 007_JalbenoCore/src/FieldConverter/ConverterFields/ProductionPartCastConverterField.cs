/*
 * Adapts the cast field of a production to a single production part. The part's child production
 * becomes the data, and the parent production is passed along only when it is multi-part. An inner
 * ProductionCastConverterField, created with FilterByCastRoleProduction set, does all the
 * formatting. Only the name is this class's own. Description, settings types and preload section
 * come from the inner field, so settings built for the cast field apply unchanged.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	internal class ProductionPartCastConverterField : ConverterFieldBase<ProductionChild>
	{
		public ProductionPartCastConverterField()
		{
			m_productionCastConverterField = new ProductionCastConverterField { FilterByCastRoleProduction = true };
		}

		public override string GetValue([CanBeNull] ProductionChild data, [CanBeNull] IConverterFieldSetting parameter, [CanBeNull] IDictionary<string, object> settingsDictionary)
		{
			ts_DataProduction child = data?.ChildProduction;
			// The parent goes to the inner field only for multi-part parents; a null part or a
			// single-part parent passes null instead.
			ts_DataProduction parent = data != null && data.ParentProduction.IsMultiPart ? data.ParentProduction : null;
			return m_productionCastConverterField.GetValue(child, parameter, settingsDictionary, parent);
		}

		#region Implementation of ConverterFieldBase<ProductionChild>

		public override string Name => "PartActivityCast";

		public override string Description => m_productionCastConverterField.Description;

		[CanBeNull]
		public override Type SettingsType => m_productionCastConverterField.SettingsType;

		[CanBeNull]
		public override Type WordSettingsType => m_productionCastConverterField.WordSettingsType;

		#endregion

		/// <summary>
		/// Built once per instance and shared by every call, so its FilterByCastRoleProduction flag
		/// holds for all parts.
		/// </summary>
		private readonly ProductionCastConverterField m_productionCastConverterField;

		public override PreloadSection? DataToPreload => m_productionCastConverterField.DataToPreload;
	}



}
