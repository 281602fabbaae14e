/*
 * Defines the settings of an activity resource-object list field. The outer class pairs its inner
 * settings with a static ActivityResourceObjectsConverter that every instance shares; it is built
 * from a default resource object and advanced once by MoveNext. Configure gives an empty
 * ListSettings one default entry that outputs "resourceObject.Name". The inner class holds four
 * filter collections of enum values and ids, created empty. Each is shown under Filter with a
 * localized name, an editor and a type converter.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	public class ActivityResourceObjectsListConverterFieldSettings : ListConverterFieldSettingBase
	{
		public ActivityResourceObjectsListConverterFieldSettings()
		{
			Settings = new ActivityResourceObjectsListConverterFieldInnerSettings();
		}

		protected override IConverter GetConverter() => Converter;

		/// <summary>
		/// A null list becomes an empty one, and only an empty list receives the default. For
		/// example, a list with two entries still has those two afterwards, while an empty list
		/// ends with one entry: Order 5, "[Value]", "resourceObject.Name".
		/// </summary>
		public override void Configure()
		{
			if (ListSettings == null)
			{
				ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
			}

			if (ListSettings.Count == 0)
			{
				ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "resourceObject.Name" });
			}
		}

		public ActivityResourceObjectsListConverterFieldInnerSettings XmlSettings
		{
			// Yields null via the as cast when Settings holds an object of another type.
			get => Settings as ActivityResourceObjectsListConverterFieldInnerSettings;
			set => Settings = value;
		}

		private static readonly ActivityResourceObjectsConverter Converter;
		/// <summary>
		/// Runs once per type, so the shared converter is created and advanced by MoveNext once,
		/// before any instance calls GetConverter.
		/// </summary>
		static ActivityResourceObjectsListConverterFieldSettings()
		{
			Converter = new ActivityResourceObjectsConverter(default(ts_DataActivityResourceObject));
			Converter.MoveNext();
		}
	}

	[XmlRoot]
	public class ActivityResourceObjectsListConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
	{
		public ActivityResourceObjectsListConverterFieldInnerSettings()
		{
			// Every filter collection starts empty, not null.
			Categories = new CollectionWithFunctions<ResourceTypeCategory>();
			ResourceIds = new CollectionWithFunctions<int>();
			ResourceTypeIds = new CollectionWithFunctions<int>();
			GroupIds = new CollectionWithFunctions<int>();
		}

		[LocalizedDisplayName("ActivityResourceObjectsListConverterField_Category_DisplayName")]
		[System.ComponentModel.Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ResourceTypeCategory>, TS_Framework.Forms", typeof(UITypeEditor))]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<" + nameof(ResourceTypeCategory) + ">, TS_Framework.Forms")]
		public CollectionWithFunctions<ResourceTypeCategory> Categories { get; set; }

		[LocalizedDisplayName("ActivityResourceObjectsListConverterField_Resource_DisplayName")]
		[System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.ResourceUiEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> ResourceIds { get; set; }

		[LocalizedDisplayName("ActivityResourceObjectsListConverterField_ResourceType_DisplayName")]
		[System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.ResourceTypeUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> ResourceTypeIds { get; set; }

		[LocalizedDisplayName("ActivityResourceObjectsListConverterField_Group_DisplayName")]
		[LocalizedCategory("Filter")]
		[System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> GroupIds { get; set; }
	}
}
