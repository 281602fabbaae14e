/*
 * Computes one cost figure per data object and returns it as text with two decimals. A supplied
 * function yields fee items, which are narrowed by the account, role-type-category and role-type
 * filters held in the settings object, and each remaining item's value for the chosen value parts
 * is summed. The settings class wraps an XML-serialized inner setting whose id lists are turned
 * lazily into cached hash sets that GetValue reads. The settings class also hands out one shared
 * converter and, through Configure, a default output entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using DevExpress.Utils.Serializing;

using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.Localization;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Odeszłe koszty wykonawstwa
    /// </summary>
    /// <typeparam name="T">Typ danych</typeparam>
    public class PerformanceCostsConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Nazwa
        /// </summary>
        private readonly string m_name;

        /// <summary>
        /// Maps a data object to its fee items; only the two-argument constructor assigns it, and
        /// GetValue calls it for every value requested.
        /// </summary>
        private readonly Func<T, IList<FeeCastItems>> m_func;

        /// <summary>
        /// Construktor
        /// </summary>
        public PerformanceCostsConverterField()
            : this("fees")
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PerformanceCostsConverterField(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PerformanceCostsConverterField(string name, Func<T, IList<FeeCastItems>> dataFunc)
        {
            m_name = name;
            m_func = dataFunc;
        }

        #region Overrides of ConverterFieldBase<T>

        /// <summary>Nazwa pola.</summary>
        public override string Name
        {
            get { return m_name; }
        }

        /// <summary>Typ ustawień pola.</summary>
        public override Type SettingsType
        {
            // GetValue casts its parameter to this type; any other parameter type, or null, means
            // no filtering and only the Value part is summed.
            get { return typeof(PerformanceCostsFieldConverterFieldSetting); }
        }

        /// <summary>Opis pola.</summary>
        public override string Description
        {
            get { return Resources.PerformanceCostsConverterField_Description; }
        }

        /// <summary>Aspose setting type</summary>
        public override Type WordSettingsType => null;

        /// <summary>
        /// Pobiera wartość pola dla zadanego obiektu.
        /// </summary>
        /// <param name="data">Dane.</param>
        /// <param name="parameter">Parametry konwersji.</param>
        /// <param name="settingsDictionary">Ustawienia eksportu w formie słownika</param>
        /// <returns>Tekst.</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // The sequence stays lazy: the Where filters below are only composed here and run
            // once, inside Sum.
            IEnumerable<FeeCastItems> listFees = m_func.Invoke(data);
            var settings = parameter as PerformanceCostsFieldConverterFieldSetting;
            // The mask picks which parts of each fee GetValue adds up; it is a flags value edited
            // with a flags editor.
            Core.Forms.Plan.FeeValuePart codeNameMask = settings is not null ? settings.XmlSetting.FeeValueParts : Core.Forms.Plan.FeeValuePart.Value;
            if (settings is not null)
            {
                //Filtrowanie wg kont.
                if (settings.XmlSetting.TimeAccounts.Count > 0)
                {
                    // Items without an account always pass, so they are counted whatever accounts
                    // are chosen. With accounts {A}, items with accounts A, B and null keep A and
                    // null.
                    listFees = listFees.Where(n => n.Account == null || settings.XmlSetting.TimeAccounts.Contains(n.Account));
                }

                //Filtrowanie kategorii ról.
                if (settings.XmlSetting.RoleTypeCategoryHashset.Count > 0)
                {
                    // Filters chain, so an item with a role must pass every non-empty filter.
                    // Items without a role pass all role filters; items with a role are matched on
                    // their role type's category id.
                    listFees = listFees.Where(n => n.Role == null || settings.XmlSetting.RoleTypeCategoryHashset.Contains(n.Role.RoleType.RoleTypeCategoryId));
                }
                //Filtrowanie wg roli.
                if (settings.XmlSetting.RoleTypes.Count > 0)
                {
                    // Matches the role type record itself against the set resolved from
                    // RoleTypeId.
                    listFees = listFees.Where(n => n.Role == null || settings.XmlSetting.RoleTypes.Contains(n.Role.RoleType));
                }
            }

            // Formats with the current culture. For example, fees 1000 and 234.5 give "1,234.50"
            // under en-US, and an empty list gives "0.00".
            return listFees.Sum(n => n.GetValue(codeNameMask)).ToString("N2");
        }
        #endregion
    }

    [XmlRoot]
    public class PerformanceCostsConverterFieldInnerSetting
    {
        /// <summary>
        /// Lazy caches filled on first read of the matching property and never rebuilt afterwards.
        /// </summary>
        private HashSet<DataClasses.Perso.ts_DataTimeAccount> m_timeAccounts;
        private HashSet<DataClasses.Dispo.ts_DataRoleType> m_roleTypes;
        private HashSet<int> m_roleGroups;

        public PerformanceCostsConverterFieldInnerSetting()
        {
            // Both functions turn an id into its string form, for the collection's own use.
            RoleTypeId = new(n => n.ToString(), n => n.ToString());
            RoleTypeCategories = new();
            AccountIds = new(n => n.ToString(), n => n.ToString());
            // A new setting sums only the Value part and, with all lists empty, applies no filter.
            FeeValueParts = Core.Forms.Plan.FeeValuePart.Value;
        }

        [LocalizedDisplayName("PerformanceCostsConverterField_RoleTypeCategories_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.RoleTypeCategoryUIEditor, TS_Core.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> RoleTypeCategories { get; set; }

        [LocalizedDisplayName("PerformanceCostsConverterField_RoleTypes_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.TaskAreaUIEditor, TS_Core.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> RoleTypeId { get; set; }

        [Editor("Jalbeno.Core.FieldConverter.Settings.SalaryTimeAccountTypeUIEditor, TS_Core.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDisplayName("PerformanceCostsConverterField_Accounts_Caption")]
        [LocalizedCategory("Filter")]
        public CollectionWithFunctions<int> AccountIds { get; set; }

        [LocalizedDisplayName("PerformanceCostsConverterField_ValueParts_Caption")]
        [Editor("Jalbeno.Framework.Forms.FlagsEditor, TS_Framework.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        public Core.Forms.Plan.FeeValuePart FeeValueParts { get; set; }

        /// <summary>
        /// Looks up the AccountIds records in the global data cache once. Later edits to AccountIds
        /// do not change the cached set. XmlIgnore keeps the records out of the XML, so only the
        /// ids are stored.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public HashSet<DataClasses.Perso.ts_DataTimeAccount> TimeAccounts => m_timeAccounts ??= new(DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeys<DataClasses.Perso.ts_DataTimeAccount_C, DataClasses.Perso.ts_DataTimeAccount>(AccountIds));

        /// <summary>
        /// Built the same way from RoleTypeId, with the same one-time caching.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public HashSet<DataClasses.Dispo.ts_DataRoleType> RoleTypes => m_roleTypes ??= new(DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeys<DataClasses.Dispo.ts_DataRoleType_C, DataClasses.Dispo.ts_DataRoleType>(RoleTypeId));

        [Browsable(false)]
        [XmlIgnore]
        public HashSet<int> RoleTypeCategoryHashset
        {
            get
            {
                // Copies RoleTypeCategories into a set on first use so that the per-item Contains
                // checks in GetValue are hash lookups.
                return m_roleGroups ??= new HashSet<int>(RoleTypeCategories);
            }
        }
    }

    [XmlRoot]
    public class PerformanceCostsFieldConverterFieldSetting : Core.FieldConverter.ConverterFieldSettings.Base.ListConverterFieldSettingBase
    {
        /// <summary>
        /// Static, so every settings instance returns this same converter object.
        /// </summary>
        private static readonly Core.FieldConverter.Converter.Production.ProductionFieldDataConverter Converter;
        static PerformanceCostsFieldConverterFieldSetting()
        {
            // Created with a null production-data source and advanced once with MoveNext in the
            // static constructor, before any instance can return it.
            Converter = new Core.FieldConverter.Converter.Production.ProductionFieldDataConverter((Jalbeno.DataClasses.Dispo.IProductionFieldData)null);
            Converter.MoveNext();
        }

        public PerformanceCostsFieldConverterFieldSetting()
        {
            // Stores the inner setting in the base Settings, which is what XmlSetting reads back.
            XmlSetting = new PerformanceCostsConverterFieldInnerSetting();
        }

        public PerformanceCostsConverterFieldInnerSetting XmlSetting
        {
            // Yields null when the base Settings holds an object of another type.
            get { return (Settings as PerformanceCostsConverterFieldInnerSetting); }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public override void Configure()
        {
            // Makes sure a list exists and has at least one entry. A list that already has entries
            // is left untouched.
            if (ListSettings == null)
            { ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>(); }
            if (ListSettings.Count == 0)
            {
                // The default entry writes the field's Value as the output.
                ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "Value" });
            }
        }
    }
}
