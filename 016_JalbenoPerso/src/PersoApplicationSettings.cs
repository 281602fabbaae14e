/*
 * Holds the application-wide Perso settings, XML-serialized under the SettingsInfo keys. Only
 * plain values are stored: flags, a wage type id and a comma-separated string of formula ids.
 * Computed properties turn these into data objects through the data cache on each read.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso
{
    [SettingsInfo("velmetraPerso", "ApplicationSettings")]
    [XmlRoot]
    public class PersoApplicationSettings
    {
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum FormulaSourceFrom
        {
            Department,
            UserDepartmentSetting,
            UserSettings
        }

        /// <summary>
        /// Only time partition and mouse hot-track default to true. XmlSerializer runs this
        /// constructor before it sets the elements it finds, so these stay true unless the XML
        /// overrides them.
        /// </summary>
        public PersoApplicationSettings()
        {
            UseTimePartition = true;
            MouseHotTrack = true;
        }
        public bool DisplaySickReturns { get; set; }
        public bool AutoCompleteMinutes { get; set; }

        public bool CreateDutyCashCommandPositions { get; set; }
        public bool UseTimePartition { get; set; }
        public bool MouseHotTrack { get; set; }

        public int WageTypeIdForDutyCashCommandPositions { get; set; }

        public FormulaSourceFrom FormulaSource { get; set; }

        public bool ShowAddAbsentDialogOnAbsentPlanning { get; set; }

        public string FormulaIds { get; set; }

        /// <summary>
        /// An id below 1 means no wage type and yields null without touching the cache. Any other
        /// id is looked up in the cache on every access.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public ts_DataWageType WageTypeForDutyCashCommandPositions => WageTypeIdForDutyCashCommandPositions < 1 ? null : ts_evt.DataCache.GetDataByPrimaryKey<ts_DataWageType_C, ts_DataWageType>(WageTypeIdForDutyCashCommandPositions);

        /// <summary>
        /// Yields null whenever creating duty-cash positions is switched off, so callers need to
        /// check only this one property instead of both settings.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        public ts_DataWageType WageTypeForDutyCashCommandPositionsEffective => !CreateDutyCashCommandPositions ? null : WageTypeForDutyCashCommandPositions;

        public IList<IFormulaConfiguration> FormulaConfigurations
        {
            get
            {
                // "3,7" becomes ids 3 and 7, which are loaded from the cache. A null or empty
                // string gives an empty list, while a non-numeric segment makes int.Parse throw.
                // The list is built anew on each read, so adding to it leaves FormulaIds
                // unchanged.
                if (!string.IsNullOrEmpty(FormulaIds))
                {
                    var formulaConfigurationIds = FormulaIds.Split(',').Select(int.Parse);
                    return ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataFormulaConfiguration_C, ts_DataFormulaConfiguration>(formulaConfigurationIds).Cast<IFormulaConfiguration>().ToList();
                }
                return new List<IFormulaConfiguration>(0);
            }
        }

        public string ScheduleFilterString { get; set; }
    }
}
