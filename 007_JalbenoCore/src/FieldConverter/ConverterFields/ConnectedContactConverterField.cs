/*
 * Renders persons linked to a contact through ts_DataPersonChild links as a count, the first or
 * last link, or a list. ConnectedContactConverterField receives its link source and the two person
 * selectors as delegates, so one class can serve several named fields. GetValue accepts either
 * FieldConverterParameters, which the ConnectedContactConverterFieldSettings constructor
 * translates into ConnectedContactConverterFieldInnerSettings, or such settings directly. It
 * filters the links by relation type, category type and contact category, sorts them and passes
 * the chosen links to a ParentChildContactConverter. ConnectedContactConverterFieldInnerSettings
 * holds the filter values and output style, with editor and converter attributes for a property
 * grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ConnectedContactConverterField : ConverterFieldBase<Tuple<ts_DataPerson, DataModel.ZusatzDatenBrief>>
	{
		#region Private Fields

		private readonly string m_name;

		/// <summary>
		/// Yields the links of a contact that GetValue filters and sorts.
		/// </summary>
		private readonly Func<ts_DataPerson, IEnumerable<ts_DataPersonChild>> m_getConnectedContactsFunc;

		/// <summary>
		/// Picks from a link the person whose category type and category id the address-type and
		/// contact-category filters test; it is also passed to the converter.
		/// </summary>
		private readonly Func<ts_DataPersonChild, ts_DataPerson> m_getPersonFunc;

		/// <summary>
		/// Passed on to ParentChildContactConverter only; this class never calls it itself.
		/// </summary>
		private readonly Func<ts_DataPersonChild, ts_DataPerson> m_getOtherPersonFunc;

		#endregion Private Fields

		#region Public Constructors

		public ConnectedContactConverterField(string name,
			Func<ts_DataPerson, IEnumerable<ts_DataPersonChild>> getConnectedContactsFunc,
			Func<ts_DataPersonChild, ts_DataPerson> getPersonFunc,
			Func<ts_DataPersonChild, ts_DataPerson> getOtherPersonFunc)
		{
			m_name = name;
			m_getConnectedContactsFunc = getConnectedContactsFunc;
			m_getPersonFunc = getPersonFunc;
			m_getOtherPersonFunc = getOtherPersonFunc;
		}

		#endregion Public Constructors

		#region Public Properties

		public override string Name => m_name;

		public override string Description => string.Empty;
		
		public override Type SettingsType => typeof(ConnectedContactConverterFieldSettings);

		#endregion Public Properties

		#region Public Methods

		public override string GetValue(Tuple<ts_DataPerson, DataModel.ZusatzDatenBrief> tupleData, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			var contact = tupleData.Item1;
			ConnectedContactConverterFieldSettings settings;

			FieldConverterParameters settingsConverterParameters = null;

			// Parameter objects are kept so the output can go through the parameter-based path
			// below; any other setting type renders empty.
			if (parameter is FieldConverterParameters)
			{
				var setting = (FieldConverterParameters)parameter;
				settingsConverterParameters = setting;
				settings = new ConnectedContactConverterFieldSettings(setting);
			}
			else if (parameter is ConnectedContactConverterFieldSettings)
			{
				var setting = (ConnectedContactConverterFieldSettings)parameter;
				settings = setting;
			}
			else return string.Empty;

			var connectedPersons = m_getConnectedContactsFunc(contact);

			var innerSettings = settings.XmlSettings;
			// Each filter applies only when its list has entries, so empty lists keep all links;
			// with ConnectionTypes holding only Partner, only Partner links remain.
			if (innerSettings.ConnectionTypes.Count > 0) connectedPersons = connectedPersons.Where(c => c.ArtOfRelation.EqualsAny(innerSettings.ConnectionTypes));
			if (innerSettings.AddressTypes.Count > 0) connectedPersons = connectedPersons.Where(c => m_getPersonFunc(c).ContactCategory.PersonCategoryType.EqualsAny(innerSettings.AddressTypes));
			// ContactCategories is the only one of the three lists checked for null before use.
			if (innerSettings.ContactCategories != null && innerSettings.ContactCategories.Count > 0) connectedPersons = connectedPersons.Where(c => m_getPersonFunc(c).ContactCategoryId.EqualsAny(innerSettings.ContactCategories));

			// Sorting happens before First or Last is taken, so First is the link with the lowest
			// Sort value, with ties broken by ChildName.
			connectedPersons = connectedPersons.OrderBy(n => n.Sort).ThenBy(n => n.ChildName);

			IEnumerable<ts_DataPersonChild> items;
			switch (innerSettings.OutputStyle)
			{
				// First and Last wrap the single link in an array so the converter always gets a
				// sequence; no link gives an empty string.
				case OutputFunction.First:
					{
						var firstItem = connectedPersons.FirstOrDefault();
						if (firstItem == null) return string.Empty;
						items = new[] { firstItem };
						break;
					}
				case OutputFunction.Last:
					{
						var lastItem = connectedPersons.LastOrDefault();
						if (lastItem == null) return string.Empty;
						items = new[] { lastItem };
						break;
					}
				case OutputFunction.List:
					items = connectedPersons;
					break;
				case OutputFunction.Count:
					// Count uses invariant culture and bypasses the separator and the converter.
					return connectedPersons.Count().ToString(CultureInfo.InvariantCulture);
				default:
					// Any OutputFunction not handled above renders empty.
					return string.Empty; ;
			}

			var converter = new ParentChildContactConverter(items, m_getPersonFunc, m_getOtherPersonFunc);

			//Alte Version
			if (settingsConverterParameters != null)
			{
				// The default separator is written into the passed parameters object itself, so it
				// stays set on that instance for later calls.
				if (string.IsNullOrEmpty(settingsConverterParameters.Separator))
					settingsConverterParameters.Separator = ", ";
				return ConverterTools.GetValueViaFieldConverterParameters(settingsConverterParameters, converter);
			}

			//Neue Version
			return ConverterTools.GetValueViaConverterFieldSetting(settings, converter);
		}

		#endregion Public Methods
	}


	public class ConnectedContactConverterFieldSettings : ListConverterFieldSettingBase
	{
		/// <summary>
		/// Relation names accepted in parameter strings besides the enum names, matched ignoring
		/// case; Kunde and RepresentedBy both yield MandateKunde.
		/// </summary>
		private static readonly Dictionary<string, ts_DataPersonChild.PersonRelationType> OldRelationTypeNames = new Dictionary<string, ts_DataPersonChild.PersonRelationType>(StringComparer.OrdinalIgnoreCase)
		{
			["Kunde"] = ts_DataPersonChild.PersonRelationType.MandateKunde,
			["RepresentedBy"] = ts_DataPersonChild.PersonRelationType.MandateKunde,
			["Ansprechpartner"] = ts_DataPersonChild.PersonRelationType.MandateAnsprechpartner,
			["Partner"] = ts_DataPersonChild.PersonRelationType.Partner
		};

		/// <summary>
		/// One shared converter over no link, built with ChildPers as the person and Parent as the
		/// other person; GetConverter hands it to the base class.
		/// </summary>
		private static readonly ParentChildContactConverter Converter = new ParentChildContactConverter((ts_DataPersonChild)null, a => a.ChildPers, a => a.Parent);

		static ConnectedContactConverterFieldSettings()
		{
			// The static constructor advances the shared converter once, before the type is first
			// used.
			Converter.MoveNext();
		}

		[UsedImplicitly]
		public ConnectedContactConverterFieldSettings()
		{
			// The parameterless constructor starts from the default inner settings: List output
			// and empty filters.
			XmlSettings = new ConnectedContactConverterFieldInnerSettings();
		}
		
		public ConnectedContactConverterFieldSettings(FieldConverterParameters parameters) 
		{
			XmlSettings = new ConnectedContactConverterFieldInnerSettings();

			//Diese Konvertierungen für die bestehenden Vorlagen mit der alten Version von ConnectedContactConverterField

			string connectionType;
			// Each token, split on comma or pipe, is tried first as an enum name, case-sensitive
			// because Enum.TryParse gets no ignoreCase flag, and then in OldRelationTypeNames;
			// tokens matching neither are dropped, so "Partner|Kunde" yields Partner and
			// MandateKunde.
			if (parameters.Parameters.TryGetValue("ConnectionType", out connectionType))
			{
				foreach (string s in connectionType.Split(',', '|'))
				{
					ts_DataPersonChild.PersonRelationType type;
					if (Enum.TryParse(s, out type))
						XmlSettings.ConnectionTypes.Add(type);
					else if (OldRelationTypeNames.TryGetValue(s, out type))
						XmlSettings.ConnectionTypes.Add(type);
				}
			}

			string addressType;
			// Address types take enum names only, with no alias table; unknown tokens are skipped.
			if (parameters.Parameters.TryGetValue("AddressType", out addressType))
			{
				foreach (string s in addressType.Split(',', '|'))
				{
					ts_DataContactCategory.ralviVianCategoryType type;
					if (Enum.TryParse(s, out type))
						XmlSettings.AddressTypes.Add(type);
				}
			}

			string contactCategories;
			if (parameters.Parameters.TryGetValue("ContactCategories", out contactCategories))
			{
				// Category names are looked up in the cached master data and stored as ids; the
				// first category whose name matches by EqualsIC is used, and unknown names are
				// skipped.
				var categoryList = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
			
				foreach (string contactCategoryName in contactCategories.Split(',', '|'))
				{
					var category = categoryList.FirstOrDefault(cc => cc.Name.EqualsIC(contactCategoryName));
					if (category != null)
						XmlSettings.ContactCategories.Add(category.ContactCategoryID);
				}
			}


			OutputFunction outputStyle;
			// Filter is parsed ignoring case, so "first" gives First; a missing or unparsable
			// value keeps the default List.
			if (Enum.TryParse(parameters.Parameters.GetOrDefault("Filter"), true, out outputStyle))
				XmlSettings.OutputStyle = outputStyle;
		}

		[UsedImplicitly]
		public ConnectedContactConverterFieldInnerSettings XmlSettings
		{
			// Returns null when the base Settings holds an object of another type; GetValue
			// expects a non-null value here.
			get => Settings as ConnectedContactConverterFieldInnerSettings;
			set => Settings = value;
		}

		protected override IConverter GetConverter() => Converter;
	}
	
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	[XmlRoot("ConnectedContactConverterFieldInnerSettings")]
	public class ConnectedContactConverterFieldInnerSettings
	{
		/// <summary>
		/// With these defaults, an unconfigured field lists all links without filtering.
		/// </summary>
		public ConnectedContactConverterFieldInnerSettings()
		{
			OutputStyle = OutputFunction.List;
			ConnectionTypes = new CollectionWithFunctions<ts_DataPersonChild.PersonRelationType>();
			AddressTypes = new CollectionWithFunctions<ts_DataContactCategory.ralviVianCategoryType>();
			ContactCategories = new CollectionWithFunctions<int>();
		}

		[LocalizedDisplayName("OutputStyle")]
		[LocalizedCategory("DataDisplay")]
		[TypeConverter(typeof(LocalizedEnumConverter))]
		[XmlElement("OutputStyle")]
		public OutputFunction OutputStyle { get; set; }

		[LocalizedDisplayName("ConnectionTypes_DisplayName")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_DataPersonChild.PersonRelationType>, TS_Framework.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_DataContactCategory.ralviVianCategoryType>, TS_Framework.Forms")]
		[XmlElement("ConnectionTypes")]
		public CollectionWithFunctions<ts_DataPersonChild.PersonRelationType> ConnectionTypes { get; set; }

		[LocalizedDisplayName("AddressTypes_DisplayName")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_DataContactCategory.ralviVianCategoryType>, TS_Framework.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_DataContactCategory.ralviVianCategoryType>, TS_Framework.Forms")]
		[XmlElement("AddressTypes")]
		public CollectionWithFunctions<ts_DataContactCategory.ralviVianCategoryType> AddressTypes { get; set; }

		/// <summary>
		/// Holds contact category ids, not names; the parameter-based constructor resolves names to
		/// ids.
		/// </summary>
		[LocalizedDisplayName("ConnectionTypes_ContactCategory")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.ContactCategoryUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> ContactCategories { get; set; }
	}
}
