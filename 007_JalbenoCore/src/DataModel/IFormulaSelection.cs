namespace Jalbeno.Core.DataModel;

/// <summary>
/// Container für einen Parameter von einem Reportparameter
/// </summary>
public interface IFormulaSelection
{
    /// <summary>
    /// Whether this formula parameter is selected for the report.
    /// </summary>
    bool Checked { get; set; }
}
