/*
 * Defines the settings of an activity cost list field and the filters it offers. The outer class
 * pairs ActivityCostConverterFieldInnerSettings with one static CostActivityConverter that all
 * instances share. Its Configure fills an empty ListSettings with one default entry that writes
 * the value to "costvalue". The inner class holds four filter collections that its constructor
 * creates empty. They appear in a property grid under the Filter category, with localized names,
 * count-style type converters and list editors.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	[XmlRoot]
	public class ActivityCostConverterFieldSettings : ListConverterFieldSettingBase
	{ /// <summary>
		/// Initializes a new instance of the <see cref="ActivityCostConverterFieldSettings"/> class.
		/// </summary>
		public ActivityCostConverterFieldSettings()
		{
			Settings = new ActivityCostConverterFieldInnerSettings();
		}

		protected override IConverter GetConverter() => m_converter;

		/// <summary>
		/// The constructor here sets only Settings, so this method is what makes ListSettings a
		/// list: null becomes an empty list. An empty list then gets exactly one entry with Order
		/// 5, OutputFormat "[Value]" and OutputPath "costvalue", while a non-empty list is left
		/// untouched.
		/// </summary>
		public override void Configure()
		{
			if (ListSettings == null)
			{
				ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
			}

			if (ListSettings.Count == 0)
			{
				ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "costvalue" });
			}
		}

		public ActivityCostConverterFieldInnerSettings XmlSettings
		{
			// Returns null through the as cast if Settings was assigned an object of another type.
			get => Settings as ActivityCostConverterFieldInnerSettings;
			set => Settings = value;
		}

		private static readonly CostActivityConverter m_converter;
		/// <summary>
		/// The static constructor runs once per type before first use, so the converter is built
		/// and advanced by MoveNext once for all instances, not once per instance.
		/// </summary>
		static ActivityCostConverterFieldSettings()
		{
			m_converter = new CostActivityConverter(default(ts_DataActivityCosts));
			m_converter.MoveNext();
		}
	}

	public class ActivityCostConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
	{
		public ActivityCostConverterFieldInnerSettings()
		{
			// All four filters start empty rather than null. AccountIds is typed List<int> yet
			// receives a CollectionWithFunctions<int>, so that collection type must be assignable
			// to List<int>.
			AccountIds = new CollectionWithFunctions<int>();
			CostsPer = new CollectionWithFunctions<CostsPer>();
			CostTypes = new CollectionWithFunctions<CostTypes>();
			CostsIncome = new CollectionWithFunctions<CostIncome>();
		}

		[LocalizedDisplayName("ActivityCostConverterFieldInnerSettings_AccountIds_DisplayName")]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		[System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.ActivityCostsTypeListUiEditor, TS_Core.Forms", typeof(UITypeEditor))]
		public List<int> AccountIds { get; set; }

		[LocalizedDisplayName("ActivityCostConverterFieldInnerSettings_CostsPer_DisplayName")]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		[System.ComponentModel.Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<CostsPer>, TS_Framework.Forms", typeof(UITypeEditor))]
		public CollectionWithFunctions<Jalbeno.DataClasses.Dispo.CostsPer> CostsPer { get; set; }

		[LocalizedDisplayName("ActivityCostConverterFieldInnerSettings_CostTypes_DisplayName")]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		[System.ComponentModel.Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<CostTypes>, TS_Framework.Forms", typeof(UITypeEditor))]
		public CollectionWithFunctions<Jalbeno.DataClasses.Dispo.CostTypes> CostTypes { get; set; }

		[LocalizedDisplayName("ActivityCostConverterFieldInnerSettings_CostsIncome_DisplayName")]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		[System.ComponentModel.Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<CostIncome>, TS_Framework.Forms", typeof(UITypeEditor))]
		public CollectionWithFunctions<Jalbeno.DataClasses.Dispo.CostIncome> CostsIncome { get; set; }
	}
}
