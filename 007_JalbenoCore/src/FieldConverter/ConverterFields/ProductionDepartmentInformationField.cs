/*
 * Produces a production's department information as field output, limited to chosen departments
 * and to seasons within a period. ProductionDepartmentInformationField.GetValue resolves its
 * settings object and filters the production's department entries by the configured DepartmentIds
 * and by season. It wraps the remaining entries in a ProductionDepartmentInformationConverter and
 * passes them, with the settings, to ConverterTools.GetValueViaConverterFieldSetting.
 * ProductionDepartmentInformationFieldSettings stores the DepartmentIds in its inner settings and
 * supplies one shared, already advanced converter through GetConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    ///     Der Feldkonverter pro Produktionsbereich.
    /// </summary>
    public class ProductionDepartmentInformationField : ConverterFieldBase<ts_DataProduction>
    {
        /// <summary>
        /// Name, description and period are fixed at construction; m_period decides which seasons
        /// count in GetValue.
        /// </summary>
        private readonly string m_name;
        private string m_description;
        private Zeitraum m_period;

        /// <summary>
        ///     Initiiert eine neue Instanz der <see cref="ProductionDepartmentInformationField" />-Klasse.
        /// </summary>
        /// <param name="name">Der Name des Datenfelds.</param>
        /// <param name="description">Die Beschreibung des Datenfelds.</param>
        public ProductionDepartmentInformationField(string name, string description, Zeitraum period)
        {
            m_name = name;
            m_description = description;
            m_period = period;
        }

        #region Overrides of ConverterField

        /// <summary>
        ///     Gibt den Namen an unter dem der Feldkonverter angesprochen wird.
        /// </summary>
        public override string Name
        {
            get
            {
                return m_name;
            }
        }


        public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Uses the given settings when they are of this type, and otherwise builds new ones,
            // from FieldConverterParameters or from scratch. The parameters constructor only
            // chains to the default one, so both fallbacks give an empty ListSettings list with
            // DepartmentIds left null.
            var converterFieldSettings = parameter as ProductionDepartmentInformationFieldSettings ?? (parameter is FieldConverterParameters fieldConverterParameters ? new ProductionDepartmentInformationFieldSettings(fieldConverterParameters) : new ProductionDepartmentInformationFieldSettings());

            // An entry is kept when its department id is among DepartmentIds and it either has no
            // season or its season is among the seasons overlapping m_period. Example: with
            // DepartmentIds 3 and 7, an entry for department 7 with no season is kept, while an
            // entry for department 5, or one whose season lies outside the period, is dropped.
            // Because && short-circuits, GetOverlappingSeasons runs once for each entry that
            // passes the department check.
            var converter = new ProductionDepartmentInformationConverter(data.DepartmenInfos.Cast<IProductionDepartmentInformation>().Where(di => di.Department.DepartmentId.EqualsAny(converterFieldSettings.XMLSettings.DepartmentIds) && (di.Season == null || ts_DataSeason_C.GetOverlappingSeasons(m_period).Contains(di.Season))));
            return ConverterTools.GetValueViaConverterFieldSetting(converterFieldSettings, converter);
        }

        /// <summary>
        ///     Gibt eine Beschreibung des Feldkonverters aus.
        /// </summary>
        public override string Description
        {
            get
            {
                return m_description;
            }
        }

        /// <summary>
        ///     Gibt den Type der Einstellungen als Type aus.
        /// </summary>
        /// <value>Der Type der Einstellungen.</value>
        public override Type SettingsType
        {
            get { return typeof(ProductionDepartmentInformationFieldSettings); }
        }
        #endregion
    }

    public class ProductionDepartmentInformationFieldSettings : ListConverterFieldSettingBase
    {
        /// <summary>
        /// One converter shared by every instance of this settings class. The static constructor
        /// creates it with a null item and calls MoveNext once before any instance exists, and
        /// GetConverter returns this same object to every caller.
        /// </summary>
        private static readonly ProductionDepartmentInformationConverter Converter;

        static ProductionDepartmentInformationFieldSettings()
        {
            Converter = new ProductionDepartmentInformationConverter((IProductionDepartmentInformation)null);
            Converter.MoveNext();
        }

        public ProductionDepartmentInformationFieldSettings()
        {
            Settings = new ProductionDepartmentInformationFieldInnerSettings();
            ListSettings = new List<ConverterFieldContentSetting>();
        }

        public ProductionDepartmentInformationFieldInnerSettings XMLSettings
        {
            get { return Settings as ProductionDepartmentInformationFieldInnerSettings; }
            set { Settings = value; }
        }

        public ProductionDepartmentInformationFieldSettings(FieldConverterParameters genSettings) : this()
        { }

        protected override IConverter GetConverter()
        {
            return Converter;
        }
    }

    [XmlRoot("ProductionDepartmentinformationFieldInnerSettings")]
    public class ProductionDepartmentInformationFieldInnerSettings
    {
        /// <summary>
        /// With XmlElement on the list, each id is written as its own DepartmentIds element with no
        /// wrapping element.
        /// </summary>
        [XmlElement("DepartmentIds")]
        [LocalizedDisplayName("ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_DisplayName")]
        [LocalizedDescription("ProductionDepartmentInformationFieldInnerSettings_DepartmentIds_Description")]
        [Editor("Jalbeno.Core.Forms.UiEditors.DepartmentListUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> DepartmentIds { get; set; }
    }
}
