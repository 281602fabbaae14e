/*
 * Settings for the overlap field. The inner class holds the grouping, filter, upper-case and
 * sorting options as XML elements with localized property-grid labels. The outer class wraps it as
 * its Settings object and adds column settings through ListConverterFieldSettingBase. Configure
 * fills in defaults: one column showing person.name, and Role then Cast sorting for new settings.
 * A single static PossibleCastConverter serves as the converter for the column settings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	[XmlRoot(nameof(ProductionPlanCastOverlapConverterFieldInnerSettings))]
	public class ProductionPlanCastOverlapConverterFieldInnerSettings
	{
		public ProductionPlanCastOverlapConverterFieldInnerSettings()
		{
			// Sortings starts empty but never null, so Configure can test Count directly.
			Sortings = new CollectionWithFunctions<Sort>();
		}

		/// <summary>
		/// Evaluated per group against its activity or person to build the group header.
		/// </summary>
		[LocalizedDisplayName("GroupHeaderFormat_DisplayName")]
		[LocalizedDescription("GroupHeaderFormat_Description")]
		[LocalizedCategory("Grouping")]
		[XmlElement(nameof(GroupHeaderFormat))]
		public string GroupHeaderFormat { get; set; }

		[LocalizedDisplayName("GroupSeperator_DisplayName")]
		[LocalizedCategory("Grouping")]
		[XmlElement(nameof(GroupSeperator))]
		public string GroupSeperator { get; set; }

		/// <summary>
		/// Chooses flat output or grouping by activity or person; other values make the field
		/// render empty.
		/// </summary>
		[LocalizedDisplayName("CastListGrouping_DisplayName")]
		[LocalizedCategory("Grouping")]
		[XmlElement(nameof(CastListGrouping))]
		public OverlappingCastListGrouping CastListGrouping { get; set; }

		/// <summary>
		/// Takes effect only on fields constructed with an exact-period function.
		/// </summary>
		[LocalizedDisplayName("ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_DisplayName")]
		[LocalizedDescription("ProductionPlanCastOverlapConverterFieldInnerSettings_OnlyActivityOverlapping_Description")]
		[LocalizedCategory("Grouping")]
		[XmlElement(nameof(OnlyActivityOverlapping))]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool OnlyActivityOverlapping { get; set; }

		/// <summary>
		/// Upper-cases one cast item, one activity group, or a whole person group, depending on the
		/// grouping.
		/// </summary>
		[LocalizedDisplayName("ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_DisplayName")]
		[LocalizedDescription("ProductionPlanCastOverlapConverterFieldInnerSettings_PerformanceCastInUpperCase_Description")]
		[LocalizedCategory("DisplayStyle")]
		[XmlElement(nameof(PerformanceCastInUpperCase))]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool PerformanceCastInUpperCase { get; set; }

		/// <summary>
		/// Applied before any grouping, so it also sets the order of the groups.
		/// </summary>
		[LocalizedDisplayName("ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_DisplayName")]
		[LocalizedDescription("ProductionPlanCastOverlapConverterFieldInnerSettings_Sort_Description")]
		[LocalizedCategory("DisplayStyle")]
		[XmlElement(nameof(Sortings))]
		[Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<Sort>, TS_Framework.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<Sort>, TS_Framework.Forms")]
		public CollectionWithFunctions<Sort> Sortings { get; set; }
	}

	public class ProductionPlanCastOverlapConverterFieldSettings : ListConverterFieldSettingBase
	{
		public ProductionPlanCastOverlapConverterFieldSettings()
		{
			// Starts with an inner instance so XmlSettings is non-null on fresh objects.
			Settings = new ProductionPlanCastOverlapConverterFieldInnerSettings();
		}

		[UsedImplicitly]
		public ProductionPlanCastOverlapConverterFieldInnerSettings XmlSettings
		{
			// Returns null when Settings holds some other type; the setter replaces Settings
			// outright.
			get => Settings as ProductionPlanCastOverlapConverterFieldInnerSettings;
			set => Settings = value;
		}

		protected override IConverter GetConverter()
		{
			// Every instance returns the same shared converter.
			return Converter;
		}

		public override void Configure()
		{
			// Settings without columns are new; stored settings keep their own, possibly empty,
			// sortings.
			bool isNew = ListSettings == null || ListSettings.Count == 0;

			if (ListSettings == null)
			{
				ListSettings = new List<ConverterFieldContentSetting>();
			}

			if (ListSettings.Count == 0)
			{
				// The default column prints the person's name from each cast.
				ListSettings.Add(new ConverterFieldContentSetting
				{
					Order = 5,
					OutputFormat = "[Value]",
					OutputPath = "person.name"
				});
			}

			// A missing inner object counts as new even when columns exist, so it also receives
			// default sortings.
			if (XmlSettings == null)
			{
				XmlSettings = new ProductionPlanCastOverlapConverterFieldInnerSettings();
				isNew = true;
			}

			// Example: stored settings with one column and no sortings stay unsorted; settings
			// that had no columns get RoleSort, CastSort.
			if (isNew && XmlSettings.Sortings.Count == 0)
			{
				XmlSettings.Sortings.AddRange(new[] { Sort.RoleSort, Sort.CastSort });
			}
		}

		private static readonly PossibleCastConverter Converter;

		/// <summary>
		/// Builds the shared converter once on a null cast and advances it with MoveNext before any
		/// use.
		/// </summary>
		static ProductionPlanCastOverlapConverterFieldSettings()
		{
			Converter = new PossibleCastConverter((ICast)null);
			Converter.MoveNext();
		}
	}
}
