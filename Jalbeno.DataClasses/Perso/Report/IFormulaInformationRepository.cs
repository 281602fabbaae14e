namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>The formula informations by formula.</summary>
    public interface IFormulaInformationRepository
    {
        /// <summary>Null when the formula has no information.</summary>
        IFormulaInformation GetInformation(ts_DataTimeAccount.eFormula formula);
    }
}
