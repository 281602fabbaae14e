using System.Xml.Serialization;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A sum column of a printed roster: the formula configuration it shows, before (first section) or after the work area columns.</summary>
    public class RosterPrintColumnSetting
    {
        public int FormulaConfigurationId { get; set; }
        public bool IsFirstSection { get; set; }
        public double ColumnWidth { get; set; } = 10;

        /// <summary>The formula configuration; null when it no longer exists.</summary>
        [XmlIgnore]
        public IFormulaConfiguration FormulaConfiguration => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataFormulaConfiguration_C, ts_DataFormulaConfiguration>(FormulaConfigurationId);
    }
}
