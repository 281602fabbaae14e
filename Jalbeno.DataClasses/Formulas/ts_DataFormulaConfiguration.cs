using Jalbeno.DataClasses.Formulas.Models;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A configured roster formula (table FormulaConfigurations): the formula by its key (FormulaId), its parameter
    /// (SerializedParameter, XML of the formula's settings), its name and code.
    /// </summary>
    [ts_Table("FormulaConfigurationId", "FormulaConfigurations", "FormulaConfiguration")]
    public class ts_DataFormulaConfiguration : ts_DataBase, IFormulaConfiguration
    {
        public int FormulaConfigurationId => Get<int>("FormulaConfigurationId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Key { get => Get<string>("FormulaId"); set => Set("FormulaId", value); }
        public int Modul { get => Get<int>("Modul"); set => Set("Modul", value); }
        /// <summary>The formula of the key; the tree holds no formula implementations by key, so none is found.</summary>
        public IFormula Formula => null;
        public object FormulaParameter => Perso.TimeAccountSettings.TimeAccountSettingsSerializer.Deserialize(Get<string>("SerializedParameter"));

        public override string ToString() => Name;
    }
}
